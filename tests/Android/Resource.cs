// The tests' own tiny Resource class, found by the Android stand-in through the assembly attribute below.
[assembly: Android.Runtime.ResourceDesigner("BelteZo.Tests.AndroidPlatform.Resource", IsApplication = false)]

namespace BelteZo.Tests.AndroidPlatform
{
    public partial class Resource
    {
        public partial class Layout
        {
            public const int activity_greet = 0x7f0b0001;
        }

        public partial class Id
        {
            public const int name_edit = 0x7f080001;
            public const int greet_button = 0x7f080002;
            public const int result_text = 0x7f080003;
        }

        public partial class String
        {
            public const int name_hint = 0x7f0f0001;
            public const int greet = 0x7f0f0002;
            public const int greeting = 0x7f0f0003;
        }
    }
}
