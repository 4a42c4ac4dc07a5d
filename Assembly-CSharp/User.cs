/*
 * Holds one account's name, email, creation date and picture. LoadedUsers gathers the signed-in
 * users, and CurrentUser is the active one, null when signed out.
 */
using System.Collections.Generic;
using UnityEngine;

public class User
{
    public static List<User> LoadedUsers = new List<User>();
    public static User CurrentUser;

    public bool IsLoggedIn;
    public string Name;
    public string Email;
    public string CreationDate;
    public Texture2D ProfImg;
}
