// Stand-in for the AndroidX ConstraintLayout library (AndroidX.ConstraintLayout.Widget): a layout whose children keep their vertical constraints.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ConstraintLayout.Widget
{
    [Register("androidx/constraintlayout/widget/ConstraintLayout", DoNotGenerateAcw = true)]
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        // the children's layout params are made ConstraintLayout ones, as the platform's addView does
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
            => base.AddView(child, index, @params as LayoutParams ?? new LayoutParams(@params ?? GenerateDefaultLayoutParams()));

        [Register("androidx/constraintlayout/widget/ConstraintLayout$LayoutParams", DoNotGenerateAcw = true)]
        public new class LayoutParams : MarginLayoutParams
        {
            internal const int Unset = -1;
            const int ParentId = 0;

            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                // Only the four top and bottom links are read; the library also reads the
                // horizontal, baseline, bias, chain and size attributes.
                TopToTop = Link(attrs, "layout_constraintTop_toTopOf");
                TopToBottom = Link(attrs, "layout_constraintTop_toBottomOf");
                BottomToTop = Link(attrs, "layout_constraintBottom_toTopOf");
                BottomToBottom = Link(attrs, "layout_constraintBottom_toBottomOf");
            }

            internal int TopToTop { get; set; } = Unset;
            internal int TopToBottom { get; set; } = Unset;
            internal int BottomToTop { get; set; } = Unset;
            public int BottomToBottom { get; set; } = Unset;

            static int Link(IAttributeSet attrs, string name)
            {
                var value = attrs?.GetAttributeValue("http://schemas.android.com/apk/res-auto", name);
                if (value == null)
                    return Unset;
                return value == "parent" ? ParentId : attrs.GetAttributeResourceValue("http://schemas.android.com/apk/res-auto", name, Unset);
            }
        }
    }

    /// <summary>The vertical constraints of a layout's children, copied from the layout, changed and applied back.</summary>
    [Register("androidx/constraintlayout/widget/ConstraintSet", DoNotGenerateAcw = true)]
    public class ConstraintSet : Java.Lang.Object
    {
        public const int Top = 3;
        public const int Bottom = 4;

        readonly Dictionary<int, Dictionary<(int Side, int TargetSide), int>> _links = new Dictionary<int, Dictionary<(int, int), int>>();
        readonly Dictionary<int, int> _topMargins = new Dictionary<int, int>();
        readonly Dictionary<int, int> _bottomMargins = new Dictionary<int, int>();

        public void Clone(ConstraintLayout constraintLayout)
        {
            _links.Clear();
            _topMargins.Clear();
            _bottomMargins.Clear();
            for (var i = 0; i < constraintLayout.ChildCount; i++)
            {
                var child = constraintLayout.GetChildAt(i);
                if (child.Id == View.NoId)
                    throw new Java.Lang.RuntimeException("All children of ConstraintLayout must have ids to use ConstraintSet");
                var lp = (ConstraintLayout.LayoutParams)child.LayoutParameters;
                var links = _links[child.Id] = new Dictionary<(int, int), int>();
                links[(Top, Top)] = lp.TopToTop;
                links[(Top, Bottom)] = lp.TopToBottom;
                links[(Bottom, Top)] = lp.BottomToTop;
                links[(Bottom, Bottom)] = lp.BottomToBottom;
                _topMargins[child.Id] = lp.TopMargin;
                _bottomMargins[child.Id] = lp.BottomMargin;
            }
        }

        /// <summary>
        /// Only the Top and Bottom sides are told apart here: any other start side puts its margin
        /// among the bottom margins, and an end side other than Top or Bottom is stored but never
        /// applied. The library handles horizontal and baseline sides and throws
        /// IllegalArgumentException on a pairing it does not support.
        /// </summary>
        public void Connect(int startID, int startSide, int endID, int endSide, int margin)
        {
            if (!_links.TryGetValue(startID, out var links))
                _links[startID] = links = new Dictionary<(int, int), int>();
            // a side holds one link: connecting it again replaces the other target side
            links[(startSide, Top)] = ConstraintLayout.LayoutParams.Unset;
            links[(startSide, Bottom)] = ConstraintLayout.LayoutParams.Unset;
            links[(startSide, endSide)] = endID;
            (startSide == Top ? _topMargins : _bottomMargins)[startID] = margin;
        }

        public void ApplyTo(ConstraintLayout constraintLayout)
        {
            for (var i = 0; i < constraintLayout.ChildCount; i++)
            {
                var child = constraintLayout.GetChildAt(i);
                if (!_links.TryGetValue(child.Id, out var links))
                    continue;
                var lp = (ConstraintLayout.LayoutParams)child.LayoutParameters;
                lp.TopToTop = links.GetValueOrDefault((Top, Top), ConstraintLayout.LayoutParams.Unset);
                lp.TopToBottom = links.GetValueOrDefault((Top, Bottom), ConstraintLayout.LayoutParams.Unset);
                lp.BottomToTop = links.GetValueOrDefault((Bottom, Top), ConstraintLayout.LayoutParams.Unset);
                lp.BottomToBottom = links.GetValueOrDefault((Bottom, Bottom), ConstraintLayout.LayoutParams.Unset);
                lp.TopMargin = _topMargins.GetValueOrDefault(child.Id);
                lp.BottomMargin = _bottomMargins.GetValueOrDefault(child.Id);
                child.LayoutParameters = lp;
            }
        }
    }
}
