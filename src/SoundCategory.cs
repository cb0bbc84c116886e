/// <summary>
/// Lists three sound categories: picking up, dropping and scoring.
/// </summary>
public enum SoundCategory
{
    PICK_UP,
    DROP,
    SCORE
}
