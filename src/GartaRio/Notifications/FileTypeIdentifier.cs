/*
 * Labels file formats with explicit numbers that have gaps (6, 11 and 12 among them), so each
 * name's integer must stay as written.
 */
namespace GartaRio.Notifications
{
    internal enum FileTypeIdentifier
    {
        Unknown = 0,
        PE = 1,
        ZIP = 2,
        RAR = 3,
        PDF = 4,
        OFFICE = 5,
        EICAR = 7,
        RTF = 8,
        TTF = 9,
        TIFF = 10,
        PE64 = 13,
        PE32 = 14,
        SWF = 15,
        _7Z = 16,
        INSTALLER = 17,
        JAR = 22,
        OOXML = 23,
        DDE = 25,
        LNK = 26
    }
}
