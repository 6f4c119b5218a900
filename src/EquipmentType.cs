// Device platform.
public enum EquipmentType
{
	Iphone
}
