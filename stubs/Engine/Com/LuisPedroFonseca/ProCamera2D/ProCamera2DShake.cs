// Stand-in for ProCamera2D's camera shake: counts the shakes.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        public int ShakeCount;

        public void Shake()
        {
            ShakeCount++;
        }
    }
}
