namespace obrorio
{
	/// <summary>
	/// Summary description for Entity.
	/// </summary>
	public abstract class Entity
	{
		/// <summary>
		/// Each concrete entity keeps its own backing field for the name.
		/// </summary>
		public abstract string Name{get; set;}

		public Entity()
		{}
	}
}
