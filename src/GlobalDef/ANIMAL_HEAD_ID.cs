namespace GlobalDef
{
	// Team heads of the animal-VS event, as SelectedHeadBehaviour_mono sends them (16, 18).
	public enum ANIMAL_HEAD_ID
	{
		PANDA = 16,
		HORSE = 18,
	}
}
