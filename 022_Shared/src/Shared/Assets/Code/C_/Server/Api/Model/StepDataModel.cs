using XLog;

namespace BRITEVEX.Tutorial.Api.Model
{
    /// <summary>
    /// Holds dynamically typed tutorial data to pass between tutorial handlers
    /// </summary>
    public class StepDataModel
    {
        public readonly string DataType;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(StepDataModel));

        private readonly StepDataBase _data;

        public static readonly StepDataModel Empty = new StepDataModel(string.Empty, StepDataBase.Empty);

        public StepDataModel(string dataType, StepDataBase data)
        {
            DataType = dataType;
            _data = data;
        }

        /// <summary>
        /// Returns data property casted to the type of the parameter.
        /// </summary>
        /// <typeparam name="T"> The type of data to cast to. </typeparam>
        /// <returns>Data in T type, null if unable to cast.</returns>
        public T GetData<T>()  where T : class
        {
            var res = _data as T;

            if (_data == null)
            {
                Log.Error($"StepDataModel is null. Can't cast to type { typeof(T) }");
                return null;
            }

            if (res == null)
            {
                Log.Error($"StepDataModel can't cast to type { typeof(T) }");
                return null;
            }

            return res;
        }

    }
}
