using UnityEngine;

namespace FTKHelp
{
    /// <summary>
    /// Shows tutorial hints; m_CurrentFlasher is the hint on screen, if any.
    /// </summary>
    public class FTKTutorial : MonoBehaviour
    {
        public enum Type
        {
            Reviving,
            Radius,
            EnemyShip,
            FocusEncounter,
        }

        private static FTKTutorial gFTKTutorial = null;
        public static FTKTutorial Instance
        {
            get
            {
                if (gFTKTutorial == null)
                {
                    gFTKTutorial = UnityEngine.Object.FindObjectOfType<FTKTutorial>();
                }
                return gFTKTutorial;
            }
        }

        [System.NonSerialized]
        public GameObject m_CurrentFlasher;

        public void ShowTutorial(Type _type, bool _force, bool _wait)
        {
        }

        /// <summary>
        /// A flasher shows only with ShowTutorial, which has none to show here.
        /// </summary>
        public bool WillShowFlasher(Type _type)
        {
            return false;
        }

        public void ResumeAfterNextFlasher(ContinueFSM _cfsm)
        {
            _cfsm.Continue();
        }
    }
}
