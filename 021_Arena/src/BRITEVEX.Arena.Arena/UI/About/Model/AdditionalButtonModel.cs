/*
 * Immutable pair of a button label and the action to run on click, both set once in the
 * constructor.
 */
using System;

namespace BRITEVEX.Arena.Arena.About.Model
{
    public class AdditionalButtonModel
    {
        public string ButtonName { get; }
        public Action OnButtonClick { get; }

        public AdditionalButtonModel(string buttonName, Action onButtonClick)
        {
            ButtonName = buttonName;
            OnButtonClick = onButtonClick;
        }
    }
}
