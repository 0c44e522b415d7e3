// Stand-in for packages the scripts name only in `using` directives (Easy Mobile, Doozy UI, Game Data Editor,
// ZKW crypto PlayerPrefs, Unity Ads, Unity IAP): a namespace needs one type to exist, so each holds an
// internal placeholder type that nothing uses.
namespace EasyMobile { internal static class EasyMobilePlaceholder { } }
namespace Doozy.Engine.UI { internal static class DoozyPlaceholder { } }
namespace GameDataEditor { internal static class GameDataEditorPlaceholder { } }
namespace ZKWCryptoPlayerPrefs { internal static class ZKWCryptoPlayerPrefsPlaceholder { } }
namespace UnityEngine.Advertisements { internal static class AdvertisementsPlaceholder { } }
namespace UnityEngine.Purchasing { internal static class PurchasingPlaceholder { } }
