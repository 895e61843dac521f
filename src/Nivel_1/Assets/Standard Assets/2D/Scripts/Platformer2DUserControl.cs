// Nivel_1's player control: hands Horizontal and Jump to the character until StopInput.
using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class Platformer2DUserControl : MonoBehaviour
    {
        bool inputOn = true;

        void Update()
        {
            if (inputOn)
            {
                GetComponent<PlatformerCharacter2D>().Move(Input.GetAxis("Horizontal"), false, Input.GetButton("Jump"));
            }
        }

        /// <summary>
        /// Moving with zero stops the run at once. Update no longer calls Move, so the last speed
        /// would otherwise stay.
        /// </summary>
        public void StopInput()
        {
            inputOn = false;
            GetComponent<PlatformerCharacter2D>().Move(0, false, false);
        }
    }
}
