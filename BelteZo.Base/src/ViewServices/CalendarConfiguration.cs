/*
 * Optional month counts that bound how far a calendar reaches back and forward; either can be left
 * null.
 */
namespace BelteZo.Base.ViewServices
{
    public class CalendarConfiguration
    {
        public int? NoOfMonthsToGoBack { get; set; }
        public int? NoOfMonthsToGoForward { get; set; }
    }
}
