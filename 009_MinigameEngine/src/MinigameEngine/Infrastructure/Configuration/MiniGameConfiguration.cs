/*
 * Top of the configuration tree: the game's name, its ordered list of rounds and the template
 * section. All three are stored as passed, without checks or copies.
 */
using System.Collections.Generic;

namespace MinigameEngine.Infrastructure.Configuration
{
    public class MiniGameConfiguration
    {
        public MiniGameConfiguration(string name, List<RoundConfiguration> rounds, TemplateConfiguration templateConfiguration)
        {
            Name = name;
            Rounds = rounds;
            TemplateConfiguration = templateConfiguration;
        }

        public string Name { get; private set; }

        public List<RoundConfiguration> Rounds { get; private set; }

        public TemplateConfiguration TemplateConfiguration { get; private set; }
    }
}
