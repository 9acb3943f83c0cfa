/*
 * Plays the World and MainScene as the player does: walking with held arrows, talking to
 * villagers, taking and finishing quests, meeting the wolf, losing health and watching the
 * spawner. The tests read positions, UI texts, animator values and the printed sound lines; Offers
 * gathers the clickable quest offers so whole lists can be compared.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class WorldTests : Play
    {
        [Fact]
        public void TravelKeepsOnePlayerAndPutsItAtTheNamedPlaceOfTheOtherMap()
        {
            EnterWorld();
            Assert.True(SFXManager.MyInstance.sounds["worldMusic"].isPlaying);
            Do("click Cerrar");
            // Walking right to x 15 leads into MainScene, where the player appears at -12, 100
            // with the camera on it.
            WalkTo(15, 0);
            Do("wait 2.2");
            Assert.Equal("MainScene", Scene);
            Assert.False(SFXManager.MyInstance.sounds["worldMusic"].isPlaying);
            Assert.Equal(new Vector3(-12, 100, 0), PlayerController.MyInstance.transform.position);
            Assert.Equal(-12, Camera.main.transform.position.x);

            // A short walk left leads back to the World at 12, 0; the world music has then started
            // twice, once for each entry.
            Do("down LeftArrow", "wait 0.8", "up LeftArrow", "wait 2.2");
            Assert.Equal("World", Scene);
            Assert.Equal(new Vector3(12, 0, 0), PlayerController.MyInstance.transform.position);
            Assert.Equal(1, Count<PlayerController>());
            Assert.Equal(1, Count<DialogueManager>());
            Assert.Equal(1, Count<DataStore>());
            Assert.Equal(1, Count<SFXManager>());
            Assert.Equal(2, printed.Count(line => line == "[sonido] worldMusic"));
            WalkTo(12, -3);
            Assert.Equal(new Vector3(12, -3, 0), PlayerController.MyInstance.transform.position);
        }

        [Fact]
        public void ArrowsWalkShiftRunsWhileTheStaminaSliderAllows()
        {
            EnterWorld();
            Do("click Cerrar", "down RightArrow", "wait 1");
            Animator animator = PlayerController.MyInstance.GetComponent<Animator>();
            Assert.Equal(3, PlayerController.MyInstance.transform.position.x, 1);
            Assert.True(animator.GetBool("Walking"));
            Assert.Equal(1, animator.GetFloat("Horizontal"));
            Animator companion = Game.Named("Companero").GetComponent<Animator>();
            Assert.Equal(1, companion.GetFloat("Horizontal"));
            Assert.Equal(0, companion.GetFloat("Vertical"));
            Assert.Equal(PlayerController.MyInstance.transform.position, Position("Companero"));

            Slider stamina = UIManager.MyInstance.MyPlayerRunningSlider;
            Do("down LeftShift", "wait 1");
            // Running with Shift covers about 6 units in that second, double the walk's 3; the
            // last argument is the number of decimal places compared.
            Assert.Equal(9, PlayerController.MyInstance.transform.position.x, 1);
            // The stamina slider falls about 20 a second while Shift is held: 80 after one second,
            // and near 0 after four more, when running stops.
            Assert.Equal(80, stamina.value, 0);
            Do("up RightArrow", "wait 4.1");
            Assert.InRange(stamina.value, 0, 2);
            Assert.False(PlayerController.MyInstance.running);
            Assert.False(animator.GetBool("Walking"));
            Assert.Equal(1, animator.GetFloat("LastHorizontal"));

            float empty = stamina.value;
            Do("up LeftShift", "wait 1");
            Assert.Equal(empty + 10, stamina.value, 0);
            // A single press of Shift hides the slider for a moment, without running; a second
            // later it shows again.
            Do("key LeftShift");
            Assert.False(stamina.gameObject.activeSelf);
            Assert.False(PlayerController.MyInstance.running);
            Do("wait 1");
            Assert.True(stamina.gameObject.activeSelf);
        }

        [Fact]
        public void TalkingTypesTheVillagersLinesThenOffersItsQuests()
        {
            EnterWorld();
            Do("click Cerrar");
            Assert.Null(Game.Named("BotonDialogo"));
            Assert.True(Game.Named("Marta").transform.GetChild(0).gameObject.activeSelf);
            Approach("Marta");
            Do("key Return");
            Assert.Equal("Marta", Text("Nombre"));
            // Return opens the dialogue with its line still typing; the first Space completes the
            // line and the second closes the dialogue.
            Assert.NotEqual("¡Hola, viajero! Tengo trabajo para ti.", Text("TextoDialogo"));
            Assert.Contains("[sonido] voz", printed);
            Assert.False(PlayerController.MyInstance.CanMove);
            Do("key Space");
            Assert.Equal("¡Hola, viajero! Tengo trabajo para ti.", Text("TextoDialogo"));
            Do("key Space", "wait 0.6");
            Assert.Null(Game.Named("CajaDialogo"));
            Assert.True(PlayerController.MyInstance.CanMove);
            Assert.Equal(new[] { "Habla con Pablo", "El paquete" }, Offers());
        }

        [Fact]
        public void QuestsStartFromTheTableAndFinishByTalkingAndAtTheTrigger()
        {
            EnterWorld();
            Do("click Cerrar");
            Approach("Marta");
            // Opens Marta's dialogue, reads through it and takes the first quest, which raises the
            // started notice.
            Do("key Return", "key Space", "key Space", "wait 0.6", "click Habla con Pablo");
            Assert.Equal("Mision empezada", Text("AvisoTitulo"));
            Assert.Equal("Habla con Pablo", Text("AvisoTexto"));
            // After two Spaces, Return talks to Marta again to take the second quest; with both
            // taken, her first child object, active before, is hidden.
            Do("key Space", "key Space", "key Return", "key Space", "key Space", "wait 0.6", "click El paquete");
            Assert.Equal("Marta", Text("Nombre"));
            Assert.False(Game.Named("Marta").transform.GetChild(0).gameObject.activeSelf);
            // Opens the log and the first quest's entry, whose details show 30 experience and a
            // reward whose tooltip goes away when the log closes.
            Do("key Space", "key Space", "click Misiones", "wait 0.6", "click [1] Habla con Pablo");
            Assert.Equal("Habla con Pablo", Text("Titulo"));
            Assert.Equal("30", Text("Experiencia"));
            Do("hover Recompensa(Clone)");
            Assert.Equal("Poción", Text("TextoTooltip"));
            Do("leave Recompensa(Clone)", "click Misiones");
            Assert.Null(Game.Named("Tooltip"));

            // Closing the log while it still opens stops the opening.
            CanvasGroup log = Game.Named("RegistroMisiones").GetComponent<CanvasGroup>();
            // Opens the log and closes it 0.1 seconds later; after 0.45 more, it has faded to at
            // most 0.1 and no longer blocks clicks.
            Do("wait 0.6", "click Misiones", "wait 0.1", "click Misiones", "wait 0.45");
            Assert.False(log.blocksRaycasts);
            Assert.InRange(log.alpha, 0, 0.1f);

            // A quest turned off and on again still listens for its talk.
            GameObject talkQuest = Game.Named("MisionHablar");
            // Turning the quest object off and on must leave it listening, or talking to Pablo
            // below would not finish it.
            talkQuest.SetActive(false);
            talkQuest.SetActive(true);

            WalkTo(0, 0);
            Approach("Pablo");
            Do("key Return", "key Space", "key Space");
            Assert.Equal("Pablo", Text("Nombre"));
            Do("wait 1");
            // One second on, Pablo's line has typed out and the quest is done: 30 experience and
            // one log slot left, with Poción in the bag after Space.
            Assert.Equal("Así que te envía Marta. Gracias por venir.", Text("TextoDialogo"));
            Assert.Equal("Mision terminada", Text("AvisoTitulo"));
            Assert.Equal(30, PlayerController.MyInstance.GetComponent<CharacterStats>().currentExp);
            Assert.Equal(1, Count<QuestSlot>());
            Do("key Space");
            Assert.Equal("Poción", Text("Bolsa"));

            // Standing at 10, -4 reaches the package trigger, which adds 60 for 90 in all, empties
            // the log and puts the second reward on a new line of the bag.
            WalkTo(10, -4);
            Do("key Space", "wait 1");
            Assert.Equal("¡El paquete ha llegado a tiempo!", Text("TextoDialogo"));
            Assert.Equal(90, PlayerController.MyInstance.GetComponent<CharacterStats>().currentExp);
            Assert.Equal(0, Count<QuestSlot>());
            Do("key Space");
            Assert.Equal("Poción\nEspada corta", Text("Bolsa"));
        }

        [Fact]
        public void OldQuestsAreOfferedAfterTheIntroAndThePickupCompletesWithItsTexts()
        {
            EnterWorld();
            Assert.Equal(new[] { "La flor azul", "El lobo" }, Offers());
            Do("click La flor azul");
            Assert.Equal("Encuentra la flor azul junto al río.", Text("TextoAntiguo"));
            Assert.Equal("Busca la flor azul", Text("MisionTexto1"));
            Assert.Equal("Misiones", Text("TituloMisiones"));
            // X and 0.6 seconds close the quest box, and the taken quest leaves the offers.
            Do("key X", "wait 0.6");
            Assert.Null(Game.Named("CajaAntigua"));
            Assert.Equal(new[] { "El lobo" }, Offers());

            Do("click Cerrar");
            // Walking to 5, -4 picks up FlorAzul, which gives 20 experience and removes both its
            // quest line and the object.
            WalkTo(5, -4);
            Assert.Equal("¡Has encontrado la flor azul!", Text("TextoAntiguo"));
            Assert.Equal(20, PlayerController.MyInstance.GetComponent<CharacterStats>().currentExp);
            Assert.Null(Game.Named("MisionTexto1"));
            Assert.Null(Game.Named("FlorAzul"));
        }

        [Fact]
        public void TheEnemyWalksUpAndTouchingItHurtsBothThenFleeingReturnsToTheWorld()
        {
            EnterWorld();
            Do("click Cerrar");
            float before = Position("Lobo").x;
            Do("wait 1");
            // The wolf moves right, toward the player, about 0.3 units a second, checked to two
            // decimal places.
            Assert.Equal(before + 0.3f, Position("Lobo").x, 2);

            Host.Hold(KeyCode.LeftArrow);
            // Walks left until the player's health first drops from 100, for at most 600 frames.
            for (int i = 0; i < 600 && PlayerController.MyInstance.GetComponent<HealthManager>().currentHealth == 100; i++)
            {
                Host.Step();
            }
            Do("up LeftArrow");
            Assert.Equal(20, Game.Named("Lobo").GetComponent<HealthManager>().currentHealth);
            // The touch hurts both at once: the wolf drops to 20 and the player to 97, with one
            // damage number for each, 10 then 3.
            Assert.Equal(new[] { "10", "3" }, Host.Objects.Where(go => go.name == "NumeroDano(Clone)").Select(go => go.GetComponent<Text>().text));
            Assert.Equal(97, PlayerController.MyInstance.GetComponent<HealthManager>().currentHealth);

            Do("wait 2.2");
            Assert.Equal("Battle", Scene);
            Assert.Null(Game.Named("HUD"));
            // In the battle, Up and Return flee; the World comes back with the HUD, and the wolf
            // stays an Enemy that still moves.
            Do("key UpArrow", "key Return", "wait 2.2");
            Assert.Equal("World", Scene);
            Assert.NotNull(Game.Named("HUD"));
            Assert.Equal("Enemy", Game.Named("Lobo").tag);
            before = Position("Lobo").x;
            WalkTo(0, 0);
            Assert.NotEqual(before, Position("Lobo").x);
        }

        [Fact]
        public void LowHealthShowsTheHurtImageAndAtZeroThePlayerFalls()
        {
            EnterWorld();
            HealthManager health = PlayerController.MyInstance.GetComponent<HealthManager>();
            // Out of 100, 62 damage leaves 38 and no hurt image; one more leaves 37 and sets the
            // Hurted flag; 37 more reach 0, and the player falls.
            health.DamageCharacter(62);
            Do("wait 0.1");
            Assert.False(Game.Named("Herida").GetComponent<Animator>().GetBool("Hurted"));
            health.DamageCharacter(1);
            Do("wait 0.1");
            Assert.True(Game.Named("Herida").GetComponent<Animator>().GetBool("Hurted"));
            health.DamageCharacter(37);
            Do("wait 0.1");
            Assert.False(PlayerController.MyInstance.gameObject.activeSelf);
            Assert.True(Find<DataStore>().playerDefeated);
        }

        [Fact]
        public void TheSpawnerInMainSceneMakesEnemiesOfRandomSize()
        {
            EnterWorld();
            Do("click Cerrar");
            WalkTo(15, 0);
            Do("wait 2.2", "wait 6.5");
            GameObject[] spawned = Host.Objects.Where(go => go.name == "Lobo(Clone)").ToArray();
            Assert.Equal(2, spawned.Length);
            foreach (GameObject wolf in spawned)
            {
                int health = wolf.GetComponent<HealthManager>().maxHealth;
                Assert.InRange(health, 30, 44);
                // Scale follows maximum health over 30: 36 health gives 1.2.
                Assert.Equal(health / 30f, wolf.transform.localScale.x, 3);
            }
            Assert.NotEqual(spawned[0].transform.localScale, spawned[1].transform.localScale);
        }

        private static string[] Offers()
        {
            // Only quest holders that Host.Clickable accepts count, so a taken offer drops out;
            // texts come in Host.Objects order.
            return Host.Objects.Where(go => go.GetComponent<QuestHolder>() != null && Host.Clickable(go))
                .Select(go => go.GetComponent<Text>().text).ToArray();
        }
    }
}
