/*
 * Maps each Illusion value to its prefab through parallel arrays: Names[i] selects Colliders[i].
 * The static Utility field is set by the first instance to wake and is read by Instantiator.
 */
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

        public GameObject ConvertToPrefab(Illusion illusion)
        {
            // Null when illusion is missing from Names or has no prefab, such as Empty.
            int index = System.Array.IndexOf(Names, illusion);
            // An index past the end of Colliders also yields null, so the two arrays may differ in
            // length.
            if(index < 0 || index >= Colliders.Length)
            {
                return null;
            }
            return Colliders[index];
        }

        private void Awake()
        {
            if (null != Utility)
            {
                Destroy(Utility);
                return;
            }
            Utility = this;
        }
    }
}
