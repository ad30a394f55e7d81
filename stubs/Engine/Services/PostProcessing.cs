// Stand-in for the Post Processing Stack v1 (UnityEngine.PostProcessing): holds the profile's depth-of-field and
// vignette settings that the game sets; draws nothing.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        /// <summary>A blank profile from the start (as wired in the editor), so its settings can be set at once.</summary>
        public PostProcessingProfile profile = new PostProcessingProfile { name = "PostProcessingProfile" };
    }

    public class PostProcessingProfile : Object
    {
        public DepthOfFieldModel depthOfField = new DepthOfFieldModel();
        public VignetteModel vignette = new VignetteModel();
    }

    public class DepthOfFieldModel
    {
        public struct Settings { public float focalLength; }
        public Settings settings = new Settings { focalLength = 50f };
    }

    public class VignetteModel
    {
        public struct Settings { public float intensity; }
        public Settings settings = new Settings { intensity = 0.45f };
    }
}
