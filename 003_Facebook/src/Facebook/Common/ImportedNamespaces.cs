// 022's FriendScoreboardModel and FriendScoreboardViewModel import this namespace (another version's Facebook contracts)
// but use none of its types; declared for their using directives.
namespace Facebook.Common.Contracts
{
}
