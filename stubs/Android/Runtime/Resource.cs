// Stand-in for the Android platform (Android.Resource): the platform resource ids the app and the stand-in name.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Button1 = 0x01020019;
            public const int Button2 = 0x0102001a;
            public const int Button3 = 0x0102001b;
            public const int Content = 0x01020002;
            public const int Custom = 0x0102002b;
            public const int List = 0x0102000a;
            public const int Message = 0x0102000b;
            public const int Text1 = 0x01020014;
            public const int Title = 0x01020016;
            public const int Icon = 0x01020006;
            public const int Empty = 0x01020004;
            public const int Progress = 0x0102000d;
        }

        public sealed class Attribute
        {
            public const int Text = 0x0101014f;
            public const int Hint = 0x01010150;
            public const int Src = 0x01010119;
            public const int TextColor = 0x01010098;
            public const int TextSize = 0x01010095;
            public const int Enabled = 0x0101000e;
            public const int PopupWindowStyle = 0x01010076;
        }

        public sealed class Color
        {
            public const int White = 0x0106000b;
            public const int Black = 0x0106000c;
            public const int Transparent = 0x0106000d;
        }

        public sealed class Layout
        {
            public const int SimpleSpinnerItem = 0x01090008;
        }

        /// <summary>
        /// Empty here, where the platform class holds the style ids.
        /// </summary>
        public sealed class Style
        {
        }

        public sealed class Animation
        {
        }
    }
}
