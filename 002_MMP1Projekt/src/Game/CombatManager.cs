using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using SFML.System;
using System;

namespace MMP1_Projekt.Game
{
    /// <summary>
    /// handles actual doing damage
    /// considers criticals and defense chance
    /// gets called when an unit attacks an other enemy unit
    /// </summary>
    class CombatManager
    {
        private static CombatManager instance;

        //Singleton instance
        public static CombatManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CombatManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// battle event, first checks that the target even got hit
        /// on a critical the damage is multiplied, otherwise the defense is subtracted
        /// </summary>
        /// <param name="attacker"></param>
        /// <param name="defender"></param>
        public void Battle(BaseEntity attacker, BaseEntity defender)
        {
            // A dodged attack ends here, with no damage and no feedback popup.
            if (CheckIfDefenderGotHit(defender))
            {
                float finaldmg = attacker.dmg;

                // A critical replaces the defence step, so critical damage ignores defence. With
                // dmg 4 and multiplier 2 the hit deals 8, while a normal hit against defence 3
                // deals 1.
                if (CheckIfAttackerGotCrit(attacker))
                {
                    finaldmg *= attacker.critMultiplier;
                }
                else
                {
                    finaldmg -= defender.defense;
                }

                defender.EntityDamaged(finaldmg);

                //Calls a feedbackclass to draw the damage recieved as an popup
                FeedbackManager.Instance.DamageFeedback(defender, finaldmg, defender.gridPosition);
            }
        }

        //For determining criticals vs no crit
        private bool CheckIfAttackerGotCrit(BaseEntity ent)
        {
            // A chance of zero or below never crits and skips the roll.
            if (ent.criticalHitChance > 0)
            {
                Random rng = new Random();

                //actual chance in percent and not float
                if (rng.Next(0, 100) <= (ent.criticalHitChance * 10))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else return false;
        }

        //For determining dodging or not
        private bool CheckIfDefenderGotHit(BaseEntity ent)
        {
            // Returns true when the attack lands and false on a dodge. It uses the same roll as
            // the crit check: a dodgeChance of 3 lets rolls 0-30 dodge, which is 31 of 100.
            if (ent.dodgeChance > 0)
            {
                Random rng = new Random();

                //actual chance in percent and not float
                if (rng.Next(0, 100) <= (ent.dodgeChance * 10))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else return true;
        }
    }
}
