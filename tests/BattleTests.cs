/*
 * Plays whole battles through the Play base. Each test enters the World from the menu, and
 * IntoBattle holds the left arrow until walking into the wolf loads the Battle scene, where keys,
 * clicks and waits drive the turns. The first test wins and checks what the World gives back, the
 * second is lost on purpose, and the third calls the stat methods directly without a battle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class BattleTests : Play
    {
        [Fact]
        public void ABattleIsWonWithAttacksSkillsAndItemsAndTheWorldRewardsIt()
        {
            EnterWorld();
            // Takes the wolf quest offered after the intro; its closing line is the TextoAntiguo
            // text checked once the wolf is beaten.
            Do("click El lobo", "key X", "wait 0.6", "click Cerrar");
            IntoBattle();
            BattleManager battle = BattleManager.MyInstance;
            Assert.Equal(new[] { "Lanceros", "Espadachines", "Arqueros" }, battle.MyPlayerTroops.Select(troop => troop.MyName));
            Assert.Equal(3, battle.MyEnemyTroops.Count(troop => troop.IsAlive));
            Assert.Equal(20, Game.Named("SaludTropaEnemiga2").GetComponent<Slider>().maxValue);
            Assert.Equal("Arqueros", Text("NombreTropa"));
            Assert.Equal("Daño: 20 - 24 p.", Text("DanoTropa"));

            Do("key Return");
            Assert.Equal("A4", Text("Auxiliar4"));
            Do("key Return", "key DownArrow");
            Assert.Equal("Lobo pardo", Text("NombreEnemigo"));
            // The archers' damage of 20 to 24 is at least the 20 maximum on the second enemy's
            // slider, so this one attack kills it whatever the roll, and its slider and the
            // Puntero object are then gone.
            Do("key Return");
            Assert.False(battle.MyEnemyTroops[1].IsAlive);
            Assert.Equal("Lobo pardo caido", Game.Named("TropaEnemiga2").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Null(Game.Named("SaludTropaEnemiga2"));
            Assert.Equal(0, Pointer.MyInstance.currentEnemyPointingTo);
            Assert.Null(Game.Named("Puntero"));
            // Once the player has acted, the turn passes to the enemies; one second lets them
            // strike, and the lancers lose 5 or 6 health.
            Assert.False(battle.playerTurn);
            int lancers = battle.MyPlayerTroops[0].MyCurrentHealth;
            Do("wait 1");
            Assert.True(battle.playerTurn);
            Assert.InRange(lancers - battle.MyPlayerTroops[0].MyCurrentHealth, 5, 6);

            Do("key DownArrow", "key Return", "key UpArrow", "key Return", "key Return");
            Assert.False(battle.MyEnemyTroops[0].IsAlive);
            Assert.Equal(10, battle.MyPlayerTroops[1].MyCurrentFury);
            Do("wait 1");

            FuryManager fury = PlayerController.MyInstance.GetComponent<FuryManager>();
            int before = fury.currentFury;
            Do("key DownArrow", "key DownArrow", "key Return", "key Return");
            Assert.Equal(before + 10, fury.currentFury);
            Assert.Contains("Item 1", printed);
            Assert.False(battle.playerTurn);

            // Allows at most 20 rounds of waiting out the enemies and attacking with three
            // Returns, stopping once the scene leaves Battle; if it never does, the World check
            // below fails instead of the loop running on.
            for (int i = 0; i < 20 && Scene == "Battle"; i++)
            {
                Do("wait 1", "key Return", "key Return", "key Return");
            }
            Do("wait 2.2");
            Assert.Equal("World", Scene);
            GameObject wolf = Game.Named("Lobo");
            Assert.True(wolf.GetComponent<EnemyController>().defeated);
            Assert.Equal("Enemy", wolf.tag);
            Assert.Equal("¡El lobo ya no molestará a nadie!", Text("TextoAntiguo"));
            Assert.Equal(90, PlayerController.MyInstance.GetComponent<CharacterStats>().currentExp);

            // A defeated enemy starts no battle, and a right click on it loots it.
            WalkTo(wolf.transform.position.x + 2, 0);
            WalkTo(wolf.transform.position.x, 0);
            Do("wait 2.2");
            Assert.Equal("World", Scene);
            Do("rightclick " + wolf.transform.position.x + " 0");
            Assert.Equal("Colmillo de lobo", Text("Bolsa"));
            Assert.Equal(0, Count<EnemyController>());
        }

        [Fact]
        public void ABattleLostLeavesTheFallenPlayerInTheWorld()
        {
            EnterWorld();
            Do("click Cerrar");
            // Health this low makes the battle be lost within the 20-second wait below; the loss
            // sends the player back to the World inactive and leaves the wolf undefeated.
            PlayerController.MyInstance.GetComponent<HealthManager>().currentHealth = 10;
            Game.Named("Antiguo").SetActive(false);
            IntoBattle();
            Do("wait 0.5");
            Assert.Null(Game.Named("HUD"));
            Assert.Null(Game.Named("Antiguo"));
            Do("wait 20");
            Assert.Equal("World", Scene);
            Assert.False(PlayerController.MyInstance.gameObject.activeSelf);
            Assert.True(Find<DataStore>().playerDefeated);
            Assert.False(Game.Named("Lobo").GetComponent<EnemyController>().defeated);
        }

        [Fact]
        public void ExperienceRaisesTheLevelAndEquipmentAddsToTheStats()
        {
            EnterWorld();
            CharacterStats stats = PlayerController.MyInstance.GetComponent<CharacterStats>();
            HealthManager health = stats.GetComponent<HealthManager>();
            FuryManager fury = stats.GetComponent<FuryManager>();
            Assert.Equal(1, stats.currentLevel);
            Assert.Equal(100, health.maxHealth);
            Assert.Equal(50, fury.maxFury);

            stats.AddArmorStamina(2);
            stats.AddWeaponStrength(3);
            stats.AddArmorDefense(4);
            stats.AddExperience(50);
            // Levels rise one a frame, so the short wait lets the level-up run before the stats
            // are read.
            Do("wait 0.1");
            Assert.Equal(2, stats.currentLevel);
            Assert.Equal(140, health.maxHealth);
            Assert.Equal(140, health.currentHealth);
            Assert.Equal(60, fury.maxFury);
            Assert.Equal(15, stats.getDmg());
            Assert.Equal(7, stats.getDefense());
            Assert.NotNull(Game.Named("Destello(Clone)"));

            // A PlayerData made with no arguments is expected to copy the player's current level,
            // experience and maxima, while the position reads as three zeros.
            PlayerData data = new PlayerData();
            Assert.Equal(2, data.level);
            Assert.Equal(50, data.exp);
            Assert.Equal(140, data.health);
            Assert.Equal(60, data.fury);
            Assert.Equal(new[] { 0f, 0f, 0f }, data.position);
        }

        /// <summary>
        /// Walks left into the wolf until the battle is loaded.
        /// </summary>
        private static void IntoBattle()
        {
            Host.Hold(KeyCode.LeftArrow);
            // Steps one frame at a time, for at most 1200 frames, so a player that never reaches
            // the wolf ends the loop rather than hanging.
            for (int i = 0; i < 1200 && Scene != "Battle"; i++)
            {
                Host.Step();
            }
            Do("up LeftArrow");
        }
    }
}
