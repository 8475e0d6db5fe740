// Stand-ins for namespaces the scripts name in a using directive and take nothing from:
// Unity's UnityEngine.SceneManagement and UnityEngine.EventSystems, and the DOTween plugin (DG.Tweening).
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.EventSystems { }
namespace DG.Tweening { }
