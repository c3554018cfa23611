/*
 * Keeps arrays of position numbers, headings and comments beside one HeaderData, and setting Index
 * writes the matching position and heading into that header.
 */
namespace ScanDownload
{
    public class InfoData : IInfoData
    {
        private int _index;
        public InfoData()
        {
            InfoHeaderData = new HeaderData();
        }
        public int Index
        {
            get => _index;
            set
            {
                _index = value;
                // GraphHeading is read at the same index, so it needs at least as many entries as
                // Position.
                if (Position != null && _index < Position.Length)
                {
                    InfoHeaderData.PositionNumber = Position[_index];
                    InfoHeaderData.Name = GraphHeading[_index];
                }
                else
                {
                    // Fallback case: Index 2 gives position 2 and the name "Scan 3".
                    InfoHeaderData.PositionNumber = _index;
                    InfoHeaderData.Name = $"Scan {_index+1}";
                }
            }
        }

        public string[] Comment { get; set; }

        public HeaderData InfoHeaderData { get; set; }

        public int[] Position { get; set; }

        public string[] GraphHeading { get; set; }
    }
}
