/*
 * Defines the menu destinations and a menu entry that pairs one destination with its shown title.
 */
namespace BanglaCalendar.Models
{
    public enum MenuItemType
    {
        Home,
        BanglaCalendar,
        EnglishCalendar,
        HijriCalendar,
        Settings,
        OtherServices,
        CalendarInfo,
        AboutUs
    }
    public class HomeMenuItem
    {
        public MenuItemType Id { get; set; }

        public string Title { get; set; }
    }
}
