/// <summary>
/// A passive pet. When recruited and in battle it sets the shared experience multiplier to its
/// skill value on Awake, after the base has cleared it, and its turn passes straight back to the
/// player.
/// </summary>
public class SlimeBabe : Pets
{
    public override void Awake()
    {
        base.Awake();
        UserPetData userPetData = DataRead.getInstance().getPetManager().getUserPetData(PetsType.SlimeBabe);
        if (userPetData!=null && userPetData.isBattle && userPetData.isRecruit)
        {
            PetsManager.ExpMult.SetExpMult(userPetData.getSkillValue());
        }       
    }
    public override void Handle_petTurn()
    {
        base.Handle_petTurn();
		Manager.Level.OnPlayerTrun();
    }
    public override void ToBattle()
    {
        PlayAnimation("PetShow");
        AudioManager.OnAudioPlay("SlimeSpawn", 0.75f, 1.5f, false, 0f);
    }
}
