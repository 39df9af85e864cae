/*
 * Drives the controller vibration used when the player is killed: Rumble_Killed starts both motors
 * for one second, and Update, called each frame, counts the time down and stops the motors.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace VelvoTix
{
    class Rumble
    {

        float rumbleTimer;
        bool enableRumble;

         public Rumble()
        {
            enableRumble = false;
        }

        /// <summary>
        /// Vibration stops on the first call after the timer reaches zero or below: with elapsed
        /// 0.25, four calls bring 1.0 to 0 and the fifth stops the motors.
        /// </summary>
        public void Update (float elapsed, PlayerIndex playerIndex)
        {
            if (enableRumble)
            {
                if (rumbleTimer > 0.0f)
                {
                    rumbleTimer -= elapsed;
                }
                else
                {
                    enableRumble = false;
                    rumbleTimer = 0.0f;
                    GamePad.SetVibration(playerIndex, 0, 0);
                }

            }
        }

        public void Rumble_Killed(PlayerIndex playerIndex)
        {
            rumbleTimer = 1.0f;
            enableRumble = true;
            GamePad.SetVibration(playerIndex, 1.0f, 0.75f);
        }
    }
}
