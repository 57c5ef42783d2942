/// <summary>
/// Contract for a UI group that turns its interactable controls on and off together.
/// </summary>
public interface IUIInteractionGroup
{
    void EnableInteractables();

    void DisableInteractables();
}
