/*
 * Parses the Execute node of a template configuration into named execute groups through
 * ExecuteParser.Load.
 */
using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Executor;
using MinigameEngine.Infrastructure.Executor.Container;

namespace MinigameEngine.Core
{
    public class TemplateHolder
    {
        public TemplateHolder(TemplateConfiguration configuration)
        {
            // With a null configuration or no Execute node, TemplateExecute stays null, not empty.
            if (configuration != null && configuration.Execute != null)
            {
                TemplateExecute = ExecuteParser.Load(configuration.Execute);
            }
        }

        public IDictionary<string, Tuple<string, List<List<IExecuteContainer>>>> TemplateExecute { get; private set; }
    }
}
