/*
 * Drives LoggerConfiguratorService through the static Config store and Log registry. Each test
 * stores JSON under the config key, starts a new service, checks what Log holds and stops the
 * service. Since Log is static, every test calls Stop so the next one starts with an empty
 * registry.
 */
using UnityEngine;
using Valtanix;
using Valtanix.FilteredLoggerConfigurator;
using Xunit;

public class LoggerConfiguratorServiceTests {
    private static LoggerConfiguratorService Start ( bool editor, string json ) {
        Application.isEditor = editor;
        // A debug build is forced so that a non-editor start uses the devBuildFilterSettings part
        // of the JSON.
        Debug.isDebugBuild = true;
        Valtanix.Core.Config.SetPropertyTree ( LoggerOutputConfig.ConfigKey, json );
        var service = new LoggerConfiguratorService ();
        var started = false;
        service.Start ( success => started = success );
        // This check passes only if Start has run the callback before returning.
        Assert.True ( started );
        return service;
    }

    [Fact]
    public void DevelopmentBuildStartRegistersConfig () {
        var service = Start ( false, "{ 'devBuildFilterSettings': { 'autogenerateCategories': false } }" );

        Assert.Equal ( new [] { service.LoggerOutputConfig }, Log.Configs );
        Assert.False ( Log.AutogenerateCategories );
        // The callback may be null here, and Stop also clears Log for the tests that follow.
        service.Stop ( null );
    }

    [Fact]
    public void EditorStartLoadsNothing () {
        var service = Start ( true, "{}" );

        Assert.Null ( service.LoggerOutputConfig );
        Assert.Empty ( Log.Configs );
        var stopped = false;
        service.Stop ( () => stopped = true );
        Assert.True ( stopped );
    }

    [Fact]
    public void StopUnregistersConfig () {
        var service = Start ( false, "{ 'devBuildFilterSettings': { 'autogenerateCategories': false } }" );
        service.Stop ( null );

        Assert.Empty ( Log.Configs );
        // Stop restores AutogenerateCategories to true after the config had set it to false.
        Assert.True ( Log.AutogenerateCategories );
    }

    [Fact]
    public void EachExternalUpdateReachesLogger () {
        var service = Start ( false, "{}" );
        Valtanix.Core.Config.SetPropertyTree ( LoggerOutputConfig.ConfigKey, "{ 'customCategories': [ { 'name': 'A' } ] }" );
        // After two updates Log still holds one config, the same object the service exposes, with
        // only B's category, so an update replaces categories rather than adding to them.
        Valtanix.Core.Config.SetPropertyTree ( LoggerOutputConfig.ConfigKey, "{ 'customCategories': [ { 'name': 'B' } ] }" );

        var config = Assert.Single ( Log.Configs );
        Assert.Same ( service.LoggerOutputConfig, config );
        Assert.Equal ( "B", Assert.Single ( config.Categories ).name );
        service.Stop ( null );
    }
}
