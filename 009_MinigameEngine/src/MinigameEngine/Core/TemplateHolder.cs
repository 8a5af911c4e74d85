using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Executor;
using MinigameEngine.Infrastructure.Executor.Container;

namespace MinigameEngine.Core
{
    /// <summary>The Execute states of the mini game's Templates section, parsed once for all rounds (MiniGameExecute merges them).</summary>
    public class TemplateHolder
    {
        public TemplateHolder(TemplateConfiguration configuration)
        {
            if (configuration != null && configuration.Execute != null)
            {
                TemplateExecute = ExecuteParser.Load(configuration.Execute);
            }
        }

        public IDictionary<string, Tuple<string, List<List<IExecuteContainer>>>> TemplateExecute { get; private set; }
    }
}
