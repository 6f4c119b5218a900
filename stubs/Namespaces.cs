// Stand-in for the namespaces src only imports (SimpleJSON, SimpleJson, caulk.networking): a marker type each.
namespace SimpleJSON { internal class Marker { } }
namespace SimpleJson { internal class Marker { } }
namespace caulk.networking { internal class Marker { } }
