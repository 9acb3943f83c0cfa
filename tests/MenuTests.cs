/*
 * Drives the menu, settings and cutscene scenes by clicks, keys and set commands, and reads the
 * controls, screen, quality and sound state they change. The settings test also restarts the game
 * on the same data folder to check that the saved choices come back.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : Play
    {
        [Fact]
        public void MenuSelectionWrapsWithATickAndItsButtonsLeadToTheirScenes()
        {
            Do("wait 1.2");
            MenuButtonController menu = Find<MenuButtonController>();
            Do("key UpArrow");
            Assert.Equal(1, menu.verticalIndex);
            Do("key DownArrow");
            Assert.Equal(0, menu.verticalIndex);
            Do("hover Jugar");
            // Up, Down and the hover each play one tick, hence three.
            Assert.Equal(3, printed.Count(line => line == "[sonido] tick"));

            Do("click Opciones", "wait 2.2");
            Assert.Equal("Settings", Scene);
            Do("click Volver", "wait 2.2", "click Jugar", "wait 2.2");
            Assert.Equal("Cutscene", Scene);
        }

        [Fact]
        public void SettingsApplyAndSaveWhatIsChosenAndBringItBack()
        {
            Do("wait 1.2", "click Opciones", "wait 2.2");
            TMP_Dropdown resolution = Game.Named("Resolucion").GetComponent<TMP_Dropdown>();
            Assert.Equal(new[] { "1280x720", "1920x1080", "2560x1440" }, resolution.options.Select(option => option.text));
            Assert.Equal("1920x1080", resolution.captionText);
            Assert.Equal(1920, Screen.width);

            // Aplicar carries the set controls into the sound volume, the quality level (Alta
            // reads back as 3), full screen and the screen size.
            Do("set Volumen 0.25", "set Calidad Alta", "set PantallaCompleta false", "set Resolucion 1280x720", "click Aplicar");
            Assert.Equal(0.25f, SFXManager.MyInstance.sounds["worldMusic"].volume);
            Assert.Equal(3, QualitySettings.GetQualityLevel());
            Assert.False(Screen.fullScreen);
            Assert.Equal(1280, Screen.width);

            Do("click Volver", "wait 2.2");
            Assert.Equal("Menu", Scene);
            // Back in the menu, one SFXManager and one LevelChanger remain, so those objects are
            // not duplicated by the scene changes.
            Assert.Equal(1, Count<SFXManager>());
            Assert.Equal(1, Count<LevelChanger>());

            // The next start of the game loads what was saved, in Menu and in the Settings controls.
            Game.Start(dataPath);
            Do("wait 1.2");
            Assert.Equal(0.25f, SFXManager.MyInstance.sounds["tick"].volume);
            Assert.Equal(3, QualitySettings.GetQualityLevel());
            Assert.Equal(1280, Screen.width);
            Do("click Opciones", "wait 2.2");
            Assert.Equal(0.25f, Game.Named("Volumen").GetComponent<Slider>().value);
            Assert.Equal("Alta", Game.Named("Calidad").GetComponent<TMP_Dropdown>().captionText);
            Assert.False(Game.Named("PantallaCompleta").GetComponent<Toggle>().isOn);
            Assert.Equal("1280x720", Game.Named("Resolucion").GetComponent<TMP_Dropdown>().captionText);
        }

        [Fact]
        public void CutscenePagesTypeOutAndSpaceReadsOnIntoTheWorld()
        {
            // At 1.6 seconds the first page is still typing: it starts with Hace but is not
            // complete until Space finishes it.
            Do("wait 1.2", "click Jugar", "wait 1.6");
            Text page = Game.Named("TextoCinematica").GetComponent<Text>();
            Assert.StartsWith("Hace", page.text);
            Assert.NotEqual("Hace mucho tiempo, la aldea vivía en paz.", page.text);
            Do("key Space");
            Assert.Equal("Hace mucho tiempo, la aldea vivía en paz.", page.text);
            // This Space turns the page, and three seconds give the second page time to type out
            // in full.
            Do("key Space", "wait 3");
            Assert.Equal("Un día, los lobos bajaron del monte.", page.text);
            Do("key Space", "key Space", "key Space", "wait 2.2");
            Assert.Equal("World", Scene);
        }
    }
}
