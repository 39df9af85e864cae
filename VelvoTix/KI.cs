/*
 * Fills each eligible sprite's ObjectsToDecide list with every other object whose aura rectangle
 * overlaps its own. AuraCheck compares every pair in the container, so its cost grows with the
 * square of the object count, and each list is rebuilt from scratch on every call. The auras come
 * from the sprites themselves, so they reflect the positions the sprites held when the auras were
 * last computed.
 */
using Microsoft.Xna.Framework;
namespace VelvoTix
{
    //Artificial intelligence (this part is where EvolutionHunter-Logic is definied (EvolutionHuntrt is a predator of my game)
    public class KI
    {
        public KI()
        {
        }

        //Aura check. If one object is in Aura of a predator, then hunt him down
        public void AuraCheck(ref GameObjectsContainer spr)
        {
            for (int i = 0; i != spr.GetObjects().Count; i++)
            {
                // Because && binds tighter than ||, Player, Competitor, Shoot and DefenseSatellite
                // always qualify, while Alien, Pirate and Asteroid qualify only when IsDrawable.
                if (spr.GetObjects()[i].typ == Sprite.GameObjectType.Player || spr.GetObjects()[i].typ == Sprite.GameObjectType.Competitor || spr.GetObjects()[i].typ == Sprite.GameObjectType.Shoot || spr.GetObjects()[i].typ == Sprite.GameObjectType.DefenseSatellite || spr.GetObjects()[i].typ == Sprite.GameObjectType.Alien && spr.GetObjects()[i].IsDrawable || spr.GetObjects()[i].typ == Sprite.GameObjectType.Pirate && spr.GetObjects()[i].IsDrawable || spr.GetObjects()[i].typ == Sprite.GameObjectType.Asteroid && spr.GetObjects()[i].IsDrawable)
                {
                    if(spr.GetObjects()[i].ObjectsToDecide.Count > 0)
                    {
                        spr.GetObjects()[i].ObjectsToDecide.Clear();
                    }
                    for (int ii = 0; ii != spr.GetObjects().Count; ii++)
                    {
                        if (ii != i)
                        {
                            if(spr.GetObjects()[i].aura.Intersects(spr.GetObjects()[ii].aura))
                            {
                                spr.GetObjects()[i].ObjectsToDecide.Add(spr.GetObjects()[ii]);
                            }
                        }
                    }     
                }
            }
        }       
    }
}
