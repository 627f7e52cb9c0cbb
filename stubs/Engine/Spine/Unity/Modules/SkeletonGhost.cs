// Stand-in for Spine's ghost-trail effect: only its enabled flag is used.
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SkeletonGhost : Behaviour
    {
    }
}
