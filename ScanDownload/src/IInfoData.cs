/*
 * Exposes header data with position and graph heading arrays for scan info.
 */
namespace ScanDownload
{
    interface IInfoData
    {
        HeaderData InfoHeaderData{ get; set;}
        int[] Position { get; set; }
        string[] GraphHeading { get; set; }
    }
}
