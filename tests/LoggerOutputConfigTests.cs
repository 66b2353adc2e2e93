/*
 * Loads LoggerOutputConfig straight from the Config store, with no service, and checks how its
 * JSON maps to properties. Each Load call stores the JSON and deserializes a new node, so the only
 * shared state is the static store and Debug.isDebugBuild.
 */
using System.Linq;
using UnityEngine;
using Valtanix.FilteredLogger;
using Valtanix.FilteredLogger.Output;
using Valtanix.FilteredLoggerConfigurator;
using Xunit;

[assembly: CollectionBehavior ( DisableTestParallelization = true )]

public class LoggerOutputConfigTests {
    private static LoggerOutputConfig Load ( string json ) {
        Valtanix.Core.Config.SetPropertyTree ( LoggerOutputConfig.ConfigKey, json );
        return Valtanix.Core.Config.GetDeserializedPropertyTree <LoggerOutputConfig> ( LoggerOutputConfig.ConfigKey );
    }

    [Fact]
    public void CategoriesAndBuildSettingsFollowTheBuild () {
        var config = Load ( @"{
            'releaseBuildFilterSettings': { 'typeFilter': 8, 'outputType': 'Valtanix.FilteredLoggerConfigurator.CategoryGroup' },
            'devBuildFilterSettings': { 'typeFilter': 15 },
            'predefinedCategories': { 'categories': [ { 'name': 'p' } ] },
            'customCategories': [ { 'name': 'c' } ],
            'groupedCategories': [ { 'categories': [ { 'name': 'g1' } ] }, { 'categories': [ { 'name': 'g2' } ] } ] }" );

        // Categories come out as predefined, then custom, then each group's categories in list
        // order: p, c, g1, g2.
        Assert.Equal ( new [] { "p", "c", "g1", "g2" }, config.Categories.Select ( c => c.name ) );
        // The same object answers differently once the flag flips. The dev settings name no
        // outputType and still give UnityOutput, while the release settings give 8 and
        // CategoryGroup.
        Debug.isDebugBuild = true;
        Assert.Equal ( (Severity) 15, config.TypeFilter );
        Assert.Equal ( typeof ( UnityOutput ), config.OutputProviderType );
        Debug.isDebugBuild = false;
        Assert.Equal ( (Severity) 8, config.TypeFilter );
        Assert.Equal ( typeof ( CategoryGroup ), config.OutputProviderType );
    }

    [Fact]
    public void OldAndFormerTypeNamesResolve () {
        var config = Load ( @"{
            'releaseBuildFilterSettings': { 'outputType': 'FilteredLogger.Output.UnityOutput' },
            'devBuildFilterSettings': { 'outputType': 'FilteredLoggerConfigurator.LoggerConfigurator' } }" );

        // The short name is rewritten to the current full name in outputType itself, not only
        // resolved to a type.
        Assert.Equal ( typeof ( UnityOutput ).FullName, config.releaseBuildFilterSettings.outputType );
        Assert.Equal ( typeof ( UnityOutput ), config.releaseBuildFilterSettings.OutputProviderType );
        // A name that is not a current type name still resolves, here to the service type.
        Assert.Equal ( typeof ( LoggerConfiguratorService ), config.devBuildFilterSettings.OutputProviderType );
    }

    [Fact]
    public void LockFlagsInJsonChangeNoGroup () {
        var config = Load ( @"{
            'predefinedCategories': { 'disableNameChanges': false, 'disableCategoriesChanges': false },
            'groupedCategories': [ { 'name': 'g', 'disableNameChanges': true, 'disableCategoriesChanges': true } ] }" );

        // The JSON's false values do not clear the predefined locks, and its true values do not
        // set the group's locks, so these flags never come from JSON.
        Assert.True ( config.predefinedCategories.DisableNameChanges );
        Assert.True ( config.predefinedCategories.DisableCategoriesChanges );
        Assert.False ( config.groupedCategories [ 0 ].DisableNameChanges );
        Assert.False ( config.groupedCategories [ 0 ].DisableCategoriesChanges );
    }
}
