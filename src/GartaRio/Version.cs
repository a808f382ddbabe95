/*
 * Holds the agent version as a compile-time string constant with four dot-separated fields.
 */
using System;

namespace GartaRio
{
    class Version
    {
        public const string AGENT_VERSION_STR = "5.2.0000.2";
    }
}
