/// <summary>
/// Plain holder for a pet's name, its description and the description of its next level.
/// </summary>
public class PetInfos
{
    public string petName;
    public string petInfos;
    public string nextInfos;
}
