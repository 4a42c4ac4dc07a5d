/*
 * A static list of CarbagePile components, created empty once and shared by every script for the
 * whole run.
 */
using System.Collections.Generic;

public static class RestDataOnSave
{
    public static List<CarbagePile> clearedCarbageList = new List<CarbagePile>();
}
