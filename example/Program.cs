// Does the host's part for LoggerConfiguratorService: starts it on CONFIG.json, replaces the
// "logger" config with each UPDATE.json, then stops it, printing what the logger holds each time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Valtanix;
using Valtanix.FilteredLoggerConfigurator;

// Every argument not starting with "--" counts as a file, so flags may sit anywhere: the first
// file is the starting config and the rest are applied in order as updates.
var files = args.Where ( a => ! a.StartsWith ( "--" ) ).ToList ();
if ( files.Count == 0 ) {
    Console.Error.WriteLine ( "usage: dotnet run --project example -- [--editor] [--release] CONFIG.json [UPDATE.json ...]" );
    return 1;
}
Application.isEditor = args.Contains ( "--editor" );
// Both flags are set before the service starts; leaving out --release makes the run a development
// build, and --editor makes the service load no config at all.
Debug.isDebugBuild = ! args.Contains ( "--release" );

// The JSON is stored under the config key before the service exists, so it is already in place
// when Start runs.
Valtanix.Core.Config.SetPropertyTree ( LoggerOutputConfig.ConfigKey, File.ReadAllText ( files [ 0 ] ) );
var service = new LoggerConfiguratorService ();
service.Start ( started => Console.WriteLine ( $"started: {started}" ) );
Print ();
foreach ( var update in files.Skip ( 1 ) ) {
    // Replacing the key's JSON raises UpdatedExternally on the node last handed out for it, so the
    // running service hears of each file with no further call.
    Valtanix.Core.Config.SetPropertyTree ( LoggerOutputConfig.ConfigKey, File.ReadAllText ( update ) );
    Console.WriteLine ( $"updated from {update}" );
    Print ();
}
service.Stop ( () => Console.WriteLine ( "stopped" ) );
Print ();
return 0;

void Print () {
    Console.WriteLine ( $"  configs in Log: {Log.Configs.Count}, AutogenerateCategories: {Log.AutogenerateCategories}" );
    // The config is null after an editor start, and then only the Log line is printed.
    var config = service.LoggerOutputConfig;
    if ( config != null ) {
        Console.WriteLine ( $"  output: {config.OutputProviderType?.FullName}, filter: {config.TypeFilter}" );
        Console.WriteLine ( $"  categories: {string.Join ( ", ", config.Categories.Select ( c => c.name ) )}" );
    }
}
