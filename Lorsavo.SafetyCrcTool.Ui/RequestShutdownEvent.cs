/*
 * Empty event-aggregator message; on receipt, Bootstrapper shuts the application down.
 */
namespace Lorsavo.SafetyCrcTool.Ui
{
    public class RequestShutdownEvent
    {
    }
}
