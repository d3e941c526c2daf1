using UnityEngine;

namespace PhantasmalWanderer
{
    public enum Illusion
    {
        RampLeft,
        RampRight,
        Cake,
        BlockSmall,
        BlockBig,
        Empty,
    }
    public class Utilities : MonoBehaviour
    {
        public static Utilities Utility;

        public GameObject[] Colliders;
        public Illusion[] Names;

        /// <summary>
        /// Looks up the prefab by the illusion's position in Names, not by its enum number.
        /// </summary>
        public GameObject ConvertToPrefab(Illusion illusion)
        {
            // This only limits the enum number; when illusion is missing from Names, IndexOf gives
            // -1 and the indexing below throws.
            if((int)illusion > Names.Length || (int)illusion > Colliders.Length)
            {
                return null;
            }
            return Colliders[System.Array.IndexOf(Names, illusion)];
        }

        private void Awake()
        {
            if (null != Utility)
            {
                // This destroys the existing component, not the new one, yet Utility still points
                // to it.
                Destroy(Utility);
                return;
            }
            Utility = this;
        }
    }
}
