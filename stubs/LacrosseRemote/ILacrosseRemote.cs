// Stand-in for the remote contract of the scorebug graphics server, a renderer that is not
// rebuilt here. Nothing in the client calls its members, so it is empty.
namespace LacrosseRemote
{
    public interface ILacrosseRemote
    {
    }
}
