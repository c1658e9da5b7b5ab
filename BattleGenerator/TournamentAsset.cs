/*
 * Holds the tournament's battle list as an asset loaded from Resources and turns one battle entry
 * into a running battle. BattleParameters.Start builds both sides from FighterParameters entries
 * and adds a BattleResultHandler for the entry's gold. It then passes everything to
 * StaticBattleGenerator.Start, which loads the battle's scene. FighterParameters.CreateCharacter
 * makes each computer fighter anew, and every item it carries is a fresh copy from
 * RPGObjectsAsset.
 */
using System;
using System.Collections.Generic;
using DZ_RPG_Engine;
using UnityEngine;

namespace BattleGenerator
{
    /// <summary>
    /// The tournament: the story battles in order and the battles fought after the story.
    /// </summary>
    public class TournamentAsset : ScriptableObject
    {
        /// <summary>
        /// Cached after the first load; while no asset is found it stays null, and each access
        /// tries the load again.
        /// </summary>
        private static TournamentAsset _instance;

        public BattleParameters[] AllBattles = new BattleParameters[0];
        public BattleParameters[] BattlesAfterStory = new BattleParameters[0];
        /// <summary>
        /// Gold added to the win reward for each after-story battle already fought.
        /// </summary>
        public int AfterStoryRewardDelta;

        public static TournamentAsset Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The asset must be named TournamentAsset and lie in a Resources folder.
                    _instance = Resources.Load<TournamentAsset>("TournamentAsset");
                }
                return _instance;
            }
        }

        /// <summary>
        /// One battle: a free-for-all against EnemiesDM when it holds more than one fighter, else the
        /// player with Allies against AnemiesCmd.
        /// </summary>
        [Serializable]
        public class BattleParameters
        {
            public int ArenaNum = 1;
            public int GoldReward;
            public int GoldPerKill;
            public Sprite Icon;
            public string Name;
            public string Hystory;
            public FighterParameters[] EnemiesDM = new FighterParameters[0];
            public FighterParameters[] Allies = new FighterParameters[0];
            public FighterParameters[] AnemiesCmd = new FighterParameters[0];

            public void Start(bool restarted)
            {
                HumanCharacter player = GameData.GetGameData().MainCharacter;
                BattleResultHandler handler = new BattleResultHandler(GoldPerKill, GoldReward, 1, 1, restarted);
                BattleStartParams battle;
                // A single EnemiesDM fighter does not make a free-for-all: with 0 or 1 the team
                // battle is built instead and EnemiesDM is ignored. Example: 3 EnemiesDM fighters
                // give a deathmatch of 4, the player first and then the 3.
                if (EnemiesDM.Length > 1)
                {
                    battle = new BattleSPDeathMatch(1, handler, FighterParameters.CreateCharacters(player, EnemiesDM));
                }
                else
                {
                    // Group 0 is the player followed by the allies; group 1 has no leader, only
                    // the enemies.
                    HumanCharacter[][] groups = new HumanCharacter[][]
                    {
                        FighterParameters.CreateCharacters(player, Allies),
                        FighterParameters.CreateCharacters(null, AnemiesCmd)
                    };
                    battle = new BattleSPCommandMatch(1, handler, groups);
                }
                StaticBattleGenerator.Start(battle);
            }
        }

        /// <summary>
        /// A computer-controlled fighter: look, stats and the appearances of what it carries (-1: none).
        /// </summary>
        [Serializable]
        public class FighterParameters
        {
            public int Appearance = 1;
            public float Health = 10;
            public float Strength = 10;
            public float Endurance = 10;
            public int WeaponAppearance = 3;
            public WeaponType WeaponKind = WeaponType.OneHanded;
            public int ShieldAppearance = -1;
            public int ArmorAppearance = -1;

            public HumanCharacter CreateCharacter()
            {
                // Built at the origin with every base stat 10 and weight 80; the lines below then
                // replace health, strength and endurance with this entry's values.
                HumanCharacter character = new HumanCharacter(Vector3.zero, Quaternion.identity, Appearance, 10, 80);
                character.MaxHealth = Health;
                character.CurrentHealth = Health;
                character.MaxSterngth = Strength;
                character.MaxEndurence = Endurance;
                character.CurrentEndurence = Endurance;
                // TryCarryObject refuses a null item, so an appearance and kind missing from the
                // catalogue leave the fighter unarmed without an error.
                character.ClosedOnHuman.TryCarryObject(CarringType.MeleeWeapon, RPGObjectsAsset.Instance.GetWeapon(WeaponAppearance, WeaponKind));
                // Any negative value means no shield; a shield takes the rightHand slot, apart
                // from the weapon's slot.
                if (ShieldAppearance >= 0)
                {
                    character.ClosedOnHuman.TryCarryObject(CarringType.rightHand, RPGObjectsAsset.Instance.GetWeapon(ShieldAppearance, WeaponType.Shield));
                }
                if (ArmorAppearance >= 0)
                {
                    // Body is its own slot, so armour never displaces a weapon or shield.
                    character.ClosedOnHuman.TryCarryObject(CarringType.Body, RPGObjectsAsset.Instance.GetCloth(ArmorAppearance));
                }
                return character;
            }

            /// <summary>
            /// The leader (when not null) followed by a new character for each fighter.
            /// </summary>
            public static HumanCharacter[] CreateCharacters(HumanCharacter leader, FighterParameters[] fighters)
            {
                List<HumanCharacter> characters = new List<HumanCharacter>();
                // With a null leader the array holds only the new fighters, as for an enemy group.
                if (leader != null)
                {
                    characters.Add(leader);
                }
                // fighters must not be null; an empty array yields just the leader, or an empty
                // array when there is no leader either.
                foreach (FighterParameters fighter in fighters)
                {
                    characters.Add(fighter.CreateCharacter());
                }
                return characters.ToArray();
            }
        }
    }
}
