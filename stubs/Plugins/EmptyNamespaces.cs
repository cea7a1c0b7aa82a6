// Stand-in for the tweening, track-log and analytics plugins: the scripts only name their namespaces.
// A namespace reaches another assembly only through a type in it, hence one empty internal class each.
namespace DG.Tweening { internal static class Marker { } }
namespace GoogleTrackLog { internal static class Marker { } }
namespace GameAnalyticsSDK { internal static class Marker { } }
