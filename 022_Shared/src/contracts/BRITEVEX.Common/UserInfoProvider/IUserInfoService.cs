using System.Threading.Tasks;

namespace BRITEVEX.Contracts.UserInfo {
	public interface IUserInfoService : IUserInfoProvider {
		Task Refresh();

		Task<LevelUpRewards> DoLevelUp();
	}
}
