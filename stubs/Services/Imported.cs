// Stand-ins for namespaces the scripts import but use nothing from (DG.Tweening, UnityEngine.Playables).
namespace DG.Tweening
{
    public static class ImportedOnly { }
}

namespace UnityEngine.Playables
{
    public static class ImportedOnly { }
}
