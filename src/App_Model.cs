/// <summary>
/// Shared values of the game.
/// </summary>
public class App_Model
{
    /// <summary>
    /// Indices into FoodManage's foodSprites for SetFoodMatureMessage.
    /// </summary>
    public class Message
    {
        public const int AppleMature = 0;
        public const int KidMature = 1;
    }
}
