namespace BRITEVEX.Machines.Slots.Games.Game39
{
	/// <summary>
	/// Содержит информацию о параметрах слот-машины
	/// </summary>
	class AroundTheWorldConsts
	{
		/// <summary>
		/// Индекс символа бонуса
		/// </summary>
		public const int BonusIconIndex = 0;
		/// <summary>
		/// Количество барабанов
		/// </summary>
		public const int ReelsCount = 5;
	}
}
