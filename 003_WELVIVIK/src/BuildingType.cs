/// <summary>
/// Six building kinds, valued 0 to 5 in declaration order.
/// </summary>
public enum BuildingType
{
    building_ab,
    building_my,
    building_pl,
    building_lu,
    building_gi,
    building_pp,
}
