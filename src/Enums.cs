/// <summary>
/// Enumerations for skin kinds, social media targets, game phases and enemy AI states.
/// </summary>
public enum SkinType
{ premium , veteran};

public enum SocialMedias
{
    youtube , twitter , facebook
}

public enum GameState
{
    MainMenu,
    InGame,
    GameOver
}

public enum EnemyAIState
{
    ArkadanTakipEdiyor,
    ArkadanTakipEdiliyor,
    KafaKafayaGeliyor,
    DikAciIleGeliyor,
    Bos
}
