namespace ReelsEngine.Views.Actions
{
}

namespace ReelsEngine.Control.IconActions
{
}
