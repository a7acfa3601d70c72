// Stand-in for the Unity engine (UnityEngine.dll): the uGUI graphics the project names (UnityEngine.UI),
// and the social platform namespace it imports. Plain: they hold their values and draw nothing.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The project imports this namespace and calls none of it.
    public interface ISocialPlatform
    {
    }
}
