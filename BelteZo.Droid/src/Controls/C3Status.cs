/*
 * Lays out a row of status cells, one per MoneyTransferStatusStep in StatusSteps, and colors each
 * by whether it is the current step or a future one. StatusSteps has to be assigned before
 * SetupControl runs. Each SetupControl call builds the cells and appends them to this horizontal
 * layout.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using BelteZo.Droid.Helpers;
using System.Collections.Generic;
using System.Linq;
using BelteZo.Models.MoneyTransfer;
using static Android.Views.ViewGroup;

namespace BelteZo.Droid.Controls
{
    public class C3Status : LinearLayout
    {
        private Context _context;

        public IReadOnlyList<MoneyTransferStatusStep> StatusSteps { get; set; }

        public C3Status(Context context) : base(context)
        {
            Init(context);
        }

        public C3Status(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        public C3Status(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init(context);
        }

        private void Init(Context context)
        {
            _context = context;
            Orientation = Orientation.Horizontal;
        }

        internal void SetupControl()
        {
            // An empty list adds nothing; a null list makes Any throw.
            if (!StatusSteps.Any())
            {
                return;
            }

            for (int index = 0; index < StatusSteps.Count; index++)
            {
                var statusView = new C3StatusCell(_context)
                {
                    LayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent, index == 0 ? 0 : 1f)
                };

                var step = StatusSteps[index];

                // A future step's connector is drawn grey; the other steps use the body text
                // color.
                var connectorColor = step.IsFuture ? ResourceHelpers.GetColor(_context, Resource.Color.RawColor_GREY_WARM_7) : ResourceHelpers.GetColor(_context, Resource.Color.SemanticColor_TextBody);
                var statusIconId = C3StatusHelpers.GetStatusIconId(step.Status);
                var text = C3StatusHelpers.GetStatusText(step.Status);

                // Only the current step gets the main icon tint and black text; every other step
                // is greyed.
                var statusIconTintColor = step.IsCurrent ? ResourceHelpers.GetColor(_context, Resource.Color.IconMain) : ResourceHelpers.GetColor(_context, Resource.Color.RawColor_GREY_WARM_7);
                var textColor = step.IsCurrent ? Android.Graphics.Color.Black : ResourceHelpers.GetColor(_context, Resource.Color.RawColor_GREY_WARM_7);

                var strokeColor = C3StatusHelpers.GetStatusStrokeColor(_context, step);
                var statusBgColor = C3StatusHelpers.GetStatusBgColor(_context, step);

                // index == 0 marks the cell as first, so it hides its connector and keeps its left
                // margin.
                statusView?.SetUpControls(connectorColor, strokeColor, statusBgColor, statusIconId, text, statusIconTintColor, textColor, index == 0);
                this.AddView(statusView);
            }
        }
    }
}
