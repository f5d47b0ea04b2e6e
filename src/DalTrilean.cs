/// <summary>
/// Three-state flag: True is 1, False is -1, and None is 0, the default value.
/// </summary>
public enum DalTrilean
{
	True = 1, 
	False = -1, 
	None = 0
}
