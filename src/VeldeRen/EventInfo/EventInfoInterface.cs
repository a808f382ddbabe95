/*
 * Event contract: type and details texts plus a settable hash.
 */
namespace VeldeRen.EventInfo
{
    public interface EventInfoInterface
    {
        string getEventType();
        string getDetails();

        string eventHash
        {
            get;
            set;
        }
    }
}
