/*
 * The post-choice response is a list whose items each pair a choice ID and type with a result
 * string.
 */
using System.Collections.Generic;

namespace BRITEVEX.ChoosePromo.API.Dto
{
    public class PollPostResponseDto : List<PollPostResponseItemDto>
    {
    }

    public class PollPostResponseItemDto
    {
        public int id;
        public string choiceType;
        public string result;
    }
}
