// Stand-in for Xamarin.Forms.Maps' Pin: a labelled position on the map.
namespace Xamarin.Forms.Maps
{
    public class Pin
    {
        public string Label { get; set; }
        public string Address { get; set; }
        public Position Position { get; set; }
    }
}
