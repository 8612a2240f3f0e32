// Stand-in of PanCardView.EventArgs.ItemSwipedEventArgs: the card swiped away, by index and item.
namespace PanCardView.EventArgs
{
    public class ItemSwipedEventArgs : System.EventArgs
    {
        public ItemSwipedEventArgs(int index, object item)
        {
            Index = index;
            Item = item;
        }

        public int Index { get; }
        public object Item { get; }
    }
}
