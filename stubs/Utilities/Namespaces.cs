// Stand-in for namespaces of outside libraries the code imports but takes nothing from (Mission Planner, ExtLibrary,
// solreNor.CommonControls, FlightData, FlightControllerPlugin): one marker type each, so the using directives resolve.
// They must not define any name that Utilities defines (files import both).
namespace MissionPlanner { public static class MissionPlannerNamespace { } }
namespace MissionPlanner.Utilities { public static class MissionPlannerUtilitiesNamespace { } }
namespace ExtLibrary { public static class ExtLibraryNamespace { } }
namespace solreNor.CommonControls { public static class CommonControlsNamespace { } }
namespace FlightData { public static class FlightDataNamespace { } }
namespace FlightControllerPlugin { public static class FlightControllerPluginNamespace { } }
