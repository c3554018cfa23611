// Stand-in for DevComponents DotNetBar (namespace DevComponents.Editors): the item a combo box lists
// by its text.
namespace DevComponents.Editors
{
    /// <summary>A combo box entry shown and read by its <see cref="Text"/>.</summary>
    public class ComboItem
    {
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
