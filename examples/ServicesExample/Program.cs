// Initializes the services library as a caller would and prints what its components return.
using System;
using System.IO;
using Unity.Services.Core;
using Unity.Services.Core.Configuration.Internal;
using Unity.Services.Core.Environments.Internal;
using Unity.Services.Core.Internal;
using UnityEngine;

// Points the engine at a streaming-assets folder beside the program and sets a cloud project id.
// It then initializes the services with an environment name and one extra setting. Once
// InitializeAsync has completed, it reads components from the core registry and prints them: the
// project configuration (where the extra setting comes back), the project id, the environment and
// the external user id.
Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
Application.cloudProjectId = "example-project";

var options = new InitializationOptions()
    .SetOption("com.unity.services.core.environment-name", "staging")
    .SetOption("com.unity.services.example.retries", "5");
await UnityServices.InitializeAsync(options);

var registry = CoreRegistry.Instance;
var config = registry.GetServiceComponent<IProjectConfiguration>();
Console.WriteLine("retries: " + config.GetInt("com.unity.services.example.retries"));
Console.WriteLine("settings: " + config.ToJson());
Console.WriteLine("cloud project: " + registry.GetServiceComponent<ICloudProjectId>().GetCloudProjectId());
Console.WriteLine("environment: " + registry.GetServiceComponent<IEnvironments>().Current);

var userId = registry.GetServiceComponent<IExternalUserId>();
// The handler is subscribed before the id is assigned, so a change raised by that assignment is
// printed.
userId.UserIdChanged += id => Console.WriteLine("user id changed: " + id);
UnityServices.ExternalUserId = "player-42";
Console.WriteLine("user id: " + userId.UserId);
