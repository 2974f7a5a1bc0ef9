// STAND-IN for DayPilot's enums (the library can't be had here), written for this project; it is not
// the real library. The stand-in re-renders the whole control on every postback, so the update type
// is only taken.
namespace DayPilot.Web.Ui.Enums
{
    public enum CallBackUpdateType
    {
        Full
    }
}

namespace DayPilot.Web.Ui.Enums.Bubble
{
    /// <summary>
    /// Where the stand-in shows a bubble: always below the scheduler's grid. No member uses it; it is
    /// here because a page imports this namespace, which must hold a type.
    /// </summary>
    public enum BubblePlacement
    {
        BelowScheduler
    }
}
