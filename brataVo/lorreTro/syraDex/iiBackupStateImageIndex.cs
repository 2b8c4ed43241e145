namespace brataVo.lorreTro.syraDex
{
	/// <summary>
	/// The state images of a backup in frmBackups' image list.
	/// </summary>
	public enum iiBackupStateImageIndex
	{
		PlainLittlePen = 0
	}
}
