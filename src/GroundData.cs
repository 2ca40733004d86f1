using System;

/// <summary>
/// One plot of the island. A new plot is Bought: plot 0 keeps this default and is the first to
/// build on.
/// </summary>
[Serializable]
public class GroundData
{
	public EGroundState GroundState = EGroundState.Bought;
	public EBuildingType BuildingType = EBuildingType.None;
	public EBuildingFloor BuildingFloor = EBuildingFloor.None;
	public EBuildingState BuildState = EBuildingState.Empty;
	public DateTime BuildTime;
}
