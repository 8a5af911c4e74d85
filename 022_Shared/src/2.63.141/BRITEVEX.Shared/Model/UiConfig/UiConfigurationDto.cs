/*
 * Response shape of the UI configuration: placeholders identified by id, each holding items with
 * id, description, position and priority.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.Shared.API.Model.UiConfig
{
    public class UiConfigurationDto
    {
        public Placeholder[] placeholders;
    }

    public class Placeholder
    {
        public string id;
        public Item[] items;
    }

    public class Item
    {
        public int id;
        public string description;
        public int position;
        public int priority;
    }
}
