/*
 * Checks how UnityServices initialization builds the project configuration, the external user id,
 * the cloud project id and the environment components. Each test goes through Initialize.
 * Initialize points Application.streamingAssetsPath at a fresh temporary folder and may write a
 * settings file there. It then awaits UnityServices.InitializeAsync and fetches the requested
 * component from CoreRegistry.Instance. Because streamingAssetsPath and the registry are static, a
 * later initialization replaces what an earlier one set up, so one test can initialize several
 * times in a row.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Unity.Services.Core;
using Unity.Services.Core.Configuration.Internal;
using Unity.Services.Core.Environments.Internal;
using Unity.Services.Core.Internal;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    /// <summary>
    /// Prefix of the keys the configuration keeps. The merge test shows that an option without it,
    /// such as other.key, is dropped.
    /// </summary>
    const string Root = "com.unity.services.";

    /// <summary>
    /// A new temporary directory on each call keeps one settings file from reaching the next
    /// initialization. A null settingsFile leaves the folder empty, so only the options reach the
    /// configuration.
    /// </summary>
    static async Task<T> Initialize<T>(string settingsFile, InitializationOptions options)
        where T : IServiceComponent
    {
        Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
        if (settingsFile != null)
        {
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "ServicesProjectConfiguration.json"), settingsFile);
        }

        await UnityServices.InitializeAsync(options);
        return CoreRegistry.Instance.GetServiceComponent<T>();
    }

    [Fact]
    public async Task StoredSettingsAndOptionsAreMerged()
    {
        // Settings in the form the loader reads: parallel Keys and Values arrays, where each value
        // carries its string and a read-only flag.
        var file = "{\"Keys\":[\"" + Root + "a\",\"" + Root + "rate\",\"" + Root + "on\"],"
            + "\"Values\":[{\"m_Value\":\"stored\",\"m_IsReadOnly\":true},{\"m_Value\":\"1.5\",\"m_IsReadOnly\":false},{\"m_Value\":\"True\",\"m_IsReadOnly\":false}]}";
        // The option for key a is 7 and the stored value is "stored". The GetInt result of 7 shows
        // that the option wins over the stored value.
        var options = new InitializationOptions().SetOption(Root + "a", "7").SetOption("other.key", "x");

        var config = await Initialize<IProjectConfiguration>(file, options);

        Assert.Equal(7, config.GetInt(Root + "a"));
        Assert.Equal(1.5f, config.GetFloat(Root + "rate"));
        // A device whose culture writes decimals with a comma reads the stored dot the same.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Equal(1.5f, config.GetFloat(Root + "rate"));
        Assert.True(config.GetBool(Root + "on"));
        Assert.Null(config.GetString("other.key"));
        Assert.Equal("none", config.GetString(Root + "missing", "none"));
        // ToJson lists only the prefixed keys, in the stored file's order, with the option's 7 in
        // place of the stored value.
        Assert.Equal("{\"" + Root + "a\":\"7\",\"" + Root + "rate\":\"1.5\",\"" + Root + "on\":\"True\"}", config.ToJson());

        // On WebGL the streaming assets folder is a URL: the settings come by a web request.
        Application.streamingAssetsPath = "http://127.0.0.1:" + LevelServer.Server.FreePort() + "/";
        // A local HttpListener serves the same settings text at that URL. The single
        // GetContextAsync continuation answers one request.
        using var server = new HttpListener { Prefixes = { Application.streamingAssetsPath } };
        server.Start();
        _ = server.GetContextAsync().ContinueWith(context => { using var response = context.Result.Response; response.OutputStream.Write(Encoding.UTF8.GetBytes(file)); });
        var initialized = UnityServices.InitializeAsync(options);
        // The task is not awaited here; AccountScene.Await polls IsCompleted and must return true
        // before the newly registered configuration is read.
        Assert.True(AccountScene.Await(() => initialized.IsCompleted));
        Assert.True(CoreRegistry.Instance.GetServiceComponent<IProjectConfiguration>().GetBool(Root + "on"));
    }

    [Fact]
    public async Task MissingOrInvalidSettingsFileLeavesOnlyTheOptions()
    {
        var options = new InitializationOptions().SetOption(Root + "b", "yes");

        var withoutFile = await Initialize<IProjectConfiguration>(null, options);
        Assert.Equal("{\"" + Root + "b\":\"yes\"}", withoutFile.ToJson());

        // Malformed JSON does not stop initialization: the options still make up the whole
        // configuration, and a log message naming the file is expected.
        var invalid = await Initialize<IProjectConfiguration>("{not json", options);
        Assert.Equal("{\"" + Root + "b\":\"yes\"}", invalid.ToJson());
        Assert.Contains(UnityEngine.Debug.Messages, m => m.Contains("ServicesProjectConfiguration.json is invalid"));
    }

    [Fact]
    public async Task SettingTheExternalUserIdRaisesUserIdChanged()
    {
        var userId = await Initialize<IExternalUserId>(null, new InitializationOptions());
        string seen = null;
        Action<string> handler = id => seen = id;
        userId.UserIdChanged += handler;

        // Setting the static UnityServices.ExternalUserId raises UserIdChanged on the registered
        // component. After the handler is removed, the second id still reaches UserId but not
        // seen.
        UnityServices.ExternalUserId = "player-1";
        userId.UserIdChanged -= handler;
        UnityServices.ExternalUserId = "player-2";

        Assert.Equal("player-1", seen);
        Assert.Equal("player-2", userId.UserId);
    }

    [Fact]
    public async Task CloudProjectIdAndEnvironmentComeFromSettingsAndOptions()
    {
        // Set before initializing, so the registered component reports this id.
        Application.cloudProjectId = "project-9";
        var cloudProjectId = await Initialize<ICloudProjectId>(null, new InitializationOptions());
        Assert.Equal("project-9", cloudProjectId.GetCloudProjectId());
        // Without an environment-name option, Current is null.
        Assert.Null(CoreRegistry.Instance.GetServiceComponent<IEnvironments>().Current);

        // The core.environment-name option, under the common prefix, sets the current environment.
        var environments = await Initialize<IEnvironments>(null, new InitializationOptions().SetOption(Root + "core.environment-name", "staging"));
        Assert.Equal("staging", environments.Current);
    }
}
