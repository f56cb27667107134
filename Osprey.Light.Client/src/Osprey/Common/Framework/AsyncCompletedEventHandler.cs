/*
 * Handler signature for completion events whose arguments are typed by T.
 */
namespace Osprey.Common.Framework
{
    public delegate void AsyncCompletedEventHandler<T>(object sender, AsyncCompletedEventArgs<T> e);
}
