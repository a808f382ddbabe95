/*
 * Every member has an empty body, so logMessage takes a message and returns without storing it.
 */
namespace GartaRio.Utils
{
    public class Logger
    {
        public Logger()
        {
        }

        private void initLogger()
        {
        }

        public void logMessage(string msg) 
        {
        }

        private void logWriterThreadProc()
        {
        }

        private void writeLogToFile(string logMsg)
        {
        }
    }
}
