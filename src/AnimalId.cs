// Animal ids of the scratch-card heads, as the host sends them (one byte each); 0 is no animal.
// Sequential: twelve zodiac animals from 1, then the special ones.
public static class AnimalId
{
	public const int ANIMAL_ID_GOLDMOUSE = 1;
	public const int ANIMAL_ID_OX = 2;
	public const int ANIMAL_ID_TIGER = 3;
	public const int ANIMAL_ID_HARE = 4;
	public const int ANIMAL_ID_DRAGON = 5;
	public const int ANIMAL_ID_SNAKE = 6;
	public const int ANIMAL_ID_HORSE = 7;
	public const int ANIMAL_ID_GOAT = 8;
	public const int ANIMAL_ID_MONKEY = 9;
	public const int ANIMAL_ID_CHICKEN = 10;
	public const int ANIMAL_ID_DOG = 11;
	public const int ANIMAL_ID_PIG = 12;
	public const int ANIMAL_ID_FOX = 13;
	public const int ANIMAL_ID_COON = 14;
	public const int ANIMAL_ID_PANTHER = 15;
	public const int ANIMAL_ID_SMALLLION = 16;
	public const int ANIMAL_ID_BIGLION = 17;
	public const int ANIMAL_ID_LARGENUMPIG = 18;
	public const int ANIMAL_ID_GOLDENHORSE = 19;
	public const int ANIMAL_ID_ORANG = 20;
}
