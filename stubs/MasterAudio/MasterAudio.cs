// Stand-in for the MasterAudio plugin (DarkTonic.MasterAudio): src/ imports the namespace but uses
// nothing in it, so one internal type is enough to make the namespace exist.
namespace DarkTonic.MasterAudio
{
    internal static class MasterAudio
    {
    }
}
