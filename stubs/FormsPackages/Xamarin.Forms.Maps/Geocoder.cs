// Stand-in for Xamarin.Forms.Maps' Geocoder: no geocoding service here, so an address finds no positions.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms.Maps
{
    public class Geocoder
    {
        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address) =>
            Task.FromResult(Enumerable.Empty<Position>());
    }
}
