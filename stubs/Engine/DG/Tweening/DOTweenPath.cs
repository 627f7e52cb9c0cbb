// Stand-in for DOTween's path component (DG.Tweening.DOTweenPath): only its waypoints are read.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
    }
}
