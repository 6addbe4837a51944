/*
 * Pairs any reference-type item with a separate display string.
 */
namespace Core.ViewModels
{
    public class SelectionItem<T> where T : class
    {
        public T Item { get; set; }
        public string Display { get; set; }
    }
}
