// Box type of a random box drop; any other value is the gold box. Value new.
public enum Random_Box_Type
{
	SILVER_BOX = 1,
}
