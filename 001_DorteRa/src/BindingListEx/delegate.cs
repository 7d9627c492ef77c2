/*
 * Declares generic handler signatures for item-removed and cancelable item-adding events.
 */
namespace BindingListEx
{
    public delegate void ItemRemovedEventHandler<T>(object sender, ItemRemovedEventArgs<T> e);

    public delegate void ItemAddingEventHandler<T>(object sender, ItemAddingEventArgs<T> e);
}
