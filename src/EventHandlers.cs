/*
 * Delegate types for the library's own events, each taking the sender and a matching event-args
 * class.
 */
namespace Brisalin.WinForm.Controls
{
    public delegate void ItemCheckedEventHandler(object sender, ItemCheckedEventArgs e);

    public delegate void AsyncEndEventHandler(object sender, AsyncEndEventArgs e);

    public delegate void GroupBoxCollapsingEventHandler(object sender, GroupBoxCollapsingEventArgs e);

    public delegate void GroupBoxCollapseLinkingEventHandler(object sender, GroupBoxCollapseLinkingEventArgs e);
}
