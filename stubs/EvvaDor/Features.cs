// Stand-in for the EvvaDor SDK's display units, feature flags and product config (packages
// com.evvador.android.sdk.displayunits, .displayunits.model, .featureFlags, .product_config), whose Java
// library cannot be had. No display unit is ever delivered here: there are no EvvaDor servers.
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Evvador.Android.Sdk.Displayunits
{
    /// <summary>Told the display units EvvaDor sent for this user.</summary>
    [Register("com/evvador/android/sdk/displayunits/DisplayUnitListener", "", "")]
    public interface IDisplayUnitListener : IJavaObject, IJavaPeerable
    {
        void OnDisplayUnitsLoaded(IList<Model.EvvaDorDisplayUnit> p0);
    }

    [Register("com/evvador/android/sdk/displayunits/CTDisplayUnitController", DoNotGenerateAcw = true)]
    public class CTDisplayUnitController : Java.Lang.Object
    {
    }
}

namespace Com.Evvador.Android.Sdk.Displayunits.Model
{
    /// <summary>One display unit: its id and the content items it shows.</summary>
    [Register("com/evvador/android/sdk/displayunits/model/EvvaDorDisplayUnit", DoNotGenerateAcw = true)]
    public class EvvaDorDisplayUnit : Java.Lang.Object
    {
        public string UnitID { get; set; }
        public IList<EvvaDorDisplayUnitContent> Contents { get; set; }
    }

    /// <summary>One content item of a display unit: title, media URL and the URL its tap opens.</summary>
    [Register("com/evvador/android/sdk/displayunits/model/EvvaDorDisplayUnitContent", DoNotGenerateAcw = true)]
    public class EvvaDorDisplayUnitContent : Java.Lang.Object
    {
        public string Title { get; set; }
        public string Media { get; set; }
        public string ActionUrl { get; set; }
    }
}

namespace Com.Evvador.Android.Sdk.FeatureFlags
{
    [Register("com/evvador/android/sdk/featureFlags/CTFeatureFlagsController", DoNotGenerateAcw = true)]
    public class CTFeatureFlagsController : Java.Lang.Object
    {
    }
}

namespace Com.Evvador.Android.Sdk.Product_config
{
    [Register("com/evvador/android/sdk/product_config/CTProductConfigController", DoNotGenerateAcw = true)]
    public class CTProductConfigController : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/product_config/CTProductConfigListener", "", "")]
    public interface ICTProductConfigListener : IJavaObject, IJavaPeerable
    {
        void OnActivated();
        void OnFetched();
        void OnInit();
    }
}
