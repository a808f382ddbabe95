/*
 * Holds fixed folder paths, with the language folder under the data folder.
 */
using System;

namespace GartaRio
{
    class Paths
    {
        public static String PROGRAM_DATA_FOLDER = @"C:\ProgramData\Pridevio";
        public static String LANGUAGE_FOLDER = Paths.PROGRAM_DATA_FOLDER + @"\Languages";
    }
}
