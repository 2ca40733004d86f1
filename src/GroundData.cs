using System;

/// <summary>
/// One plot of the island. GroundState has no initialiser: unset, it reads as Port, so plot 0,
/// which IslandManager.Init leaves at the default, is the port's first half.
/// </summary>
[Serializable]
public class GroundData
{
	public EGroundState GroundState;
	public EBuildingType BuildingType = EBuildingType.None;
	public EBuildingFloor BuildingFloor = EBuildingFloor.None;
	public EBuildingState BuildState = EBuildingState.Empty;
	public DateTime BuildTime;
}
