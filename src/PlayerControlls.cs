using UnityEngine.InputSystem;

/// <summary>
/// Input actions of the game, as the Input System generates them; only the GamePlay map's X action.
/// </summary>
public class PlayerControlls
{
    private GamePlayActions gamePlay = new GamePlayActions();

    public GamePlayActions GamePlay
    {
        get { return gamePlay; }
    }

    /// <summary>
    /// The GamePlay action map; its actions fire only while it is enabled.
    /// </summary>
    public class GamePlayActions
    {
        private InputAction x = new InputAction("X", binding: "<Keyboard>/x");

        public InputAction X
        {
            get { return x; }
        }

        public void Enable()
        {
            x.Enable();
        }

        public void Disable()
        {
            x.Disable();
        }
    }
}
