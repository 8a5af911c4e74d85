/*
 * Member-less IDto base that StepDataModel stores; Empty is a shared instance.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.Tutorial.Api.Model
{
    public class StepDataBase : IDto
    {
        public StepDataBase() {}

        public static readonly StepDataBase Empty = new StepDataBase();
    }
}
