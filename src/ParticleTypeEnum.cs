// Particle ids of the weapons (particle config ids; new, apart from the literals 18, 25, 27).
public enum ParticleTypeEnum
{
	SUPERCANNON = 30,
	SUPERLASERCANNON = 31,
	BOMBFX = 32,
}
