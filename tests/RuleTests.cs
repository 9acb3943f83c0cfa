/*
 * Checks single rules of the game's components, mostly by calling their methods directly: troop
 * stats and clamps, turn and pointer choice in BattleManager, level-ups, health limits, old quest
 * text slots and the first save of settings. Several tests build bare GameObjects instead of
 * entering the World, and the Troops helper makes Infantry troops with chosen agility and health.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules that the jobs rest on, on the game's own components.
    /// </summary>
    public class RuleTests : Play
    {
        [Fact]
        public void TroopsClampDamageAndFuryAndTakeTheirStatsOnceFromTheirCharacter()
        {
            EnterWorld();
            GameObject player = PlayerController.MyInstance.gameObject;
            Troop troop = player.GetComponent<CharacterStats>().MyTroops[1].GetComponent<Troop>();
            player.GetComponent<HealthManager>().currentHealth = 50;
            troop.InitStats(player, player.GetComponent<HealthManager>(), player.GetComponent<FuryManager>(), player.GetComponent<CharacterStats>(), 1);
            Assert.Equal(15, troop.MyCurrentHealth);
            Assert.Equal(15, troop.MyMaxHealth);
            Assert.Equal(6, troop.MyAgility);
            Assert.Equal(15, troop.MyCurrentDamage);
            Assert.Equal(2, troop.MyCurrentDefense);
            Assert.Equal(Owner.player, troop.MyOwner);

            // With a battle counted, a second InitStats at 100 player health keeps the maximum at
            // 15, so the stats come from the character only once.
            troop.MyBattlesCounter = 1;
            player.GetComponent<HealthManager>().currentHealth = 100;
            troop.InitStats(player, player.GetComponent<HealthManager>(), player.GetComponent<FuryManager>(), player.GetComponent<CharacterStats>(), 1);
            Assert.Equal(15, troop.MyMaxHealth);

            // Health clamps at zero: 5 minus 10 gives 0, not -5, and the troop counts as dead.
            troop.DamageTroop(10);
            Assert.Equal(5, troop.MyCurrentHealth);
            troop.DamageTroop(10);
            Assert.Equal(0, troop.MyCurrentHealth);
            Assert.False(troop.IsAlive);
            // Fury stays within 0 to 50: 45 plus 10 stops at 50, and spending 60 of 50 leaves 0.
            troop.MyCurrentFury = 45;
            troop.GainFury(10);
            Assert.Equal(50, troop.MyCurrentFury);
            troop.SpendFury(60);
            Assert.Equal(0, troop.MyCurrentFury);
        }

        [Fact]
        public void TurnsGoByAgilityAndANewRoundStartsWhenAllHaveActed()
        {
            BattleManager battle = new GameObject("prueba").AddComponent<BattleManager>();
            List<Troop> troops = Troops(new[] { 3, 9, 6, 9 }, new[] { 10, 10, 10, 0 });
            // Troop 3 also has agility 9 but no health, so it cannot act and index 1 goes first;
            // after it come 2, with agility 6, then 0, with 3.
            Assert.Equal(1, battle.GetTurnIndex(troops));
            troops[1].CanAttack = false;
            Assert.Equal(2, battle.GetTurnIndex(troops));
            troops[2].CanAttack = false;
            Assert.Equal(0, battle.GetTurnIndex(troops));
            troops[0].CanAttack = false;
            // With every living troop done, a new round starts, and index 1 leads again while the
            // dead troop stays unable to act.
            Assert.Equal(1, battle.GetTurnIndex(troops));
            Assert.False(troops[3].CanAttack);

            troops[2].CanAttack = true;
            // By health, 20, 30, 30 is expected to give the later of the two tied troops, index 2;
            // with the last at 0, it gives index 1.
            Assert.Equal(2, battle.GetTurnIndexWithMaxHealth(Troops(new[] { 0, 0, 0 }, new[] { 20, 30, 30 })));
            Assert.Equal(1, battle.GetTurnIndexWithMaxHealth(Troops(new[] { 0, 0, 0 }, new[] { 20, 30, 0 })));
        }

        [Fact]
        public void ThePointerSkipsDeadEnemiesAndAFinishedSideGivesTheFirstSlot()
        {
            BattleManager battle = new GameObject("prueba").AddComponent<BattleManager>();
            // Sets the battle's enemyTroops field directly; with health 10, 0, 10, the dead middle
            // enemy is skipped in both directions.
            Host.Set(battle, "enemyTroops", Troops(new[] { 0, 0, 0 }, new[] { 10, 0, 10 }));
            Assert.Equal(0, battle.IndexOfFirstEnemyValidTroop());
            Assert.Equal(2, battle.IndexOfLastValidTroop());
            Assert.Equal(2, battle.GetNextValidEnemyIndex(0));
            Assert.Equal(0, battle.GetBackValidEnemyIndex(2));

            Host.Set(battle, "enemyTroops", Troops(new[] { 0, 0 }, new[] { 0, 0 }));
            Assert.Equal(0, battle.IndexOfFirstEnemyValidTroop());
        }

        [Fact]
        public void LevelsRiseOneAFrameUpToTheEndOfTheTable()
        {
            EnterWorld();
            CharacterStats stats = PlayerController.MyInstance.GetComponent<CharacterStats>();
            // 1000 experience is enough for several levels, but each frame raises only one, and
            // the table ends at level 4.
            stats.AddExperience(1000);
            Host.Step();
            Assert.Equal(2, stats.currentLevel);
            Host.Step();
            Assert.Equal(3, stats.currentLevel);
            Do("wait 0.5");
            Assert.Equal(4, stats.currentLevel);
            Assert.Equal(200, stats.GetComponent<HealthManager>().maxHealth);
            Assert.Equal(80, stats.GetComponent<FuryManager>().maxFury);
        }

        [Fact]
        public void HealingStopsAtTheMaximumAndALowerMaximumLowersHealth()
        {
            HealthManager health = new GameObject("prueba").AddComponent<HealthManager>();
            health.maxHealth = 100;
            health.currentHealth = 95;
            // Worked numbers: 95 healed by 20 stops at 100; lowering the maximum by 3 takes it to
            // 70, 10 a point, and pulls current health down with it; raising it by 1 gives 80, so
            // 70 is no longer full.
            health.HealCharacter(20);
            Assert.Equal(100, health.currentHealth);
            Assert.True(health.healthFull());
            health.DecreaseMaxHealth(3);
            Assert.Equal(70, health.maxHealth);
            Assert.Equal(70, health.currentHealth);
            health.IncreaseMaxHealth(1);
            Assert.Equal(80, health.maxHealth);
            Assert.False(health.healthFull());
            Assert.Equal(30, health.GetMaxHealth(3));
        }

        [Fact]
        public void OldQuestTextsShiftUpWhenAQuestIsDone()
        {
            GameObject go = new GameObject("prueba");
            OldQuestManager manager = go.AddComponent<OldQuestManager>();
            manager.Texts = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                manager.Texts[i] = new GameObject("prueba");
                manager.Texts[i].AddComponent<Text>().text = "q" + i;
            }
            manager.numberOfActiveQuests = 3;
            OldQuest quest = go.AddComponent<OldQuest>();
            // Finishing the quest in slot 0 moves each later text up one and hides the slot at the
            // new count: 3 active become 2, and slot 2 is hidden.
            manager.UpdateQuestTexts(quest);
            Assert.Equal(new[] { "q1", "q2" }, new[] { manager.Texts[0].GetComponent<Text>().text, manager.Texts[1].GetComponent<Text>().text });
            Assert.False(manager.Texts[2].activeSelf);
            Assert.Equal(2, manager.numberOfActiveQuests);

            quest.MyPosition = 1;
            // Position 1 of 2 takes the text from slot 2 and hides slot 1; the next call leaves
            // none active and hides slot 0.
            manager.UpdateQuestTexts(quest);
            Assert.Equal("q2", manager.Texts[1].GetComponent<Text>().text);
            Assert.False(manager.Texts[1].activeSelf);
            manager.UpdateQuestTexts(quest);
            Assert.False(manager.Texts[0].activeSelf);

            // A fifth quest has no slot; when the first is done, the quests after it move up one.
            OldQuest fifth = new GameObject("prueba").AddComponent<OldQuest>();
            fifth.MyPosition = 4;
            manager.activeQuests.Add(go);
            manager.activeQuests.Add(fifth.gameObject);
            manager.numberOfActiveQuests = 5;
            manager.UpdateQuestText(fifth);
            quest.MyPosition = 0;
            manager.UpdateQuestTexts(quest);
            // Finishing position 0 of 5 moves the fifth quest from 4 to 3 and hides the last slot,
            // 3.
            Assert.Equal(3, fifth.MyPosition);
            Assert.Equal(0, quest.MyPosition);
            Assert.False(manager.Texts[3].activeSelf);
            Assert.Equal(4, manager.numberOfActiveQuests);

            quest.questType = QuestType.Kill;
            quest.questText = "Caza";
            quest.numberOfEnemies = 2;
            // A kill quest shows its text with the kills so far over numberOfEnemies.
            Assert.Equal("Caza (0/2)", quest.UpdateText());
        }

        [Fact]
        public void WithNothingSavedTheMenuChangesNoSettingAndTheFirstVisitSavesThem()
        {
            Do("wait 1.2");
            Assert.Null(SaveSystem.LoadSettings());
            Assert.Equal(1, SFXManager.MyInstance.sounds["tick"].volume);
            Do("click Opciones", "wait 2.2");
            Assert.True(SaveSystem.SettingsPathExists());
            // Opening Settings writes the file with the current choices: resolution index 1, the
            // 1920x1080 entry of the list in MenuTests, and full screen.
            Assert.Equal(1, SaveSystem.LoadSettings().MyResolutionIndex);
            Assert.True(SaveSystem.LoadSettings().IsFullScreen);
        }

        private static List<Troop> Troops(int[] agility, int[] health)
        {
            var troops = new List<Troop>();
            for (int i = 0; i < agility.Length; i++)
            {
                Troop troop = new GameObject("prueba").AddComponent<Infantry>();
                troop.MyAgility = agility[i];
                troop.MyCurrentHealth = health[i];
                troop.CanAttack = health[i] > 0;
                troops.Add(troop);
            }
            return troops;
        }
    }
}
