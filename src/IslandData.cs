/*
 * Pairs an island's type with the list of its plots' GroundData.
 */
using System.Collections.Generic;

public class IslandData
{
	public ELandType IslandType;
	public List<GroundData> listGroundData = new List<GroundData>();
}
