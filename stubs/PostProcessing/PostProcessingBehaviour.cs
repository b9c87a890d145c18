// Stand-in for UnityEngine.PostProcessing: the post-processing component of the camera. Nothing is drawn.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour { }
}
