using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils.TasksGraph
{
	public struct TaskNodeBuilder
	{
		private readonly TaskNodeData _nodeData;

		public TaskNodeBuilder(TaskNodeData nodeData) : this()
		{
			_nodeData = nodeData;
		}

		/// <summary>
		/// Управляет уникальностью обрабатываемых объектов (у TResult). Если не задано, будет использован FullName TResult.
		/// </summary>
		public TaskNodeBuilder Identity(string identity)
		{
			_nodeData.Identity = identity;
			return this;
		}

		/// <summary>
		/// Назначает выполнение данного узла в качестве Long Running. Определяет узел-заглушку для связи зависимостей.
		/// </summary>
		/// <typeparam name="TResult">Тип возвращаемого значения</typeparam>
		/// <param name="name">Имя узла</param>
		/// <param name="resultTask">Фабрика для Long Running</param>
		/// <returns>Билдер поиска зависимостей</returns>
		public TaskNodeBuilder<TResult> With<TResult>(string name,
			Func<Task<TResult>> resultTask)
		{
			var identity = typeof(TResult) + "_LongRunning";
			_nodeData.GraphBuilder.Node(name).Identity(identity).Result(resultTask);
			_nodeData.AddResultParent(identity);
			return new TaskNodeBuilder<TResult>(_nodeData);
		}

		/// <summary>
		/// Добавляет результирующую зависимость для текущей таски
		/// </summary>
		/// <typeparam name="TDependence1">Тип результирующей таски</typeparam>
		/// <param name="identity">Identity результата</param>
		/// <returns>Билдер поиска зависимостей</returns>
		public TaskNodeBuilder<TDependence1> DependsOn<TDependence1>(string identity = null)
		{
			_nodeData.AddResultParent(identity ?? typeof(TDependence1).FullName);

			return new TaskNodeBuilder<TDependence1>(_nodeData);
		}

		/// <summary>
		/// Добавляет простую (невозвращающую зависимость для текущей таски)
		/// </summary>
		/// <param name="identity">Identity зависимости</param>
		/// <returns>Тот же builder</returns>
		public TaskNodeBuilder DependsOn(string identity)
		{
			_nodeData.AddSimpleParent(identity);

			return this;
		}

		/// <summary>
		/// Добавляет (возвращающую, принимающую результат и позволяющую добавить его обработку)
		/// зависимость для текущей таски
		/// </summary>
		/// <typeparam name="TDependence1">Выходной тип</typeparam>
		/// <param name="resultHandling">Обработка результата зависимости</param>
		/// <returns>Билдер следующей таски</returns>
		public TaskNodeBuilder<TDependence1> DependsOn<TDependence1>(Func<Task<TDependence1>, Task<TDependence1>> resultHandling)
		{
			Func<Task, Task<object>> f = async parentTask => await resultHandling((Task<TDependence1>)parentTask);
			_nodeData.AddResultParent(new DependencyIdentity(typeof(TDependence1).FullName, f));

			return new TaskNodeBuilder<TDependence1>(_nodeData);
		}

		/// <summary>
		/// Добавляет возвращающие зависимости для текущей таски (получение по очереди)
		/// </summary>
		/// <typeparam name="TDependence1">Выходной тип 1</typeparam>
		/// <typeparam name="TDependence2">Выходной тип 2</typeparam>
		/// <typeparam name="TDependence3">Выходной тип 3</typeparam>
		/// <typeparam name="TDependence4">Выходной тип 4</typeparam>
		/// <typeparam name="TDependence5">Выходной тип 5</typeparam>
		/// <typeparam name="TDependence6">Выходной тип 6</typeparam>
		/// <returns>Билдер следующей таски</returns>
		public TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6> DependsOn
			<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6>()
		{
			_nodeData.AddResultParents(new[]
			{
				typeof(TDependence1),
				typeof(TDependence2),
				typeof(TDependence3),
				typeof(TDependence4),
				typeof(TDependence5),
				typeof(TDependence6)
			});
			return new TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6>(_nodeData);
		}

		/// <summary>
		/// Добавляет возвращающие зависимости для текущей таски (получение по очереди)
		/// </summary>
		/// <typeparam name="TDependence1">Выходной тип 1</typeparam>
		/// <typeparam name="TDependence2">Выходной тип 2</typeparam>
		/// <typeparam name="TDependence3">Выходной тип 3</typeparam>
		/// <typeparam name="TDependence4">Выходной тип 4</typeparam>
		/// <typeparam name="TDependence5">Выходной тип 5</typeparam>
		/// <typeparam name="TDependence6">Выходной тип 6</typeparam>
		/// <typeparam name="TDependence7">Выходной тип 7</typeparam>
		/// <returns>Билдер следующей таски</returns>
		public TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6, TDependence7> DependsOn
			<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6, TDependence7>()
		{
			_nodeData.AddResultParents(new[]
			{
				typeof(TDependence1),
				typeof(TDependence2),
				typeof(TDependence3),
				typeof(TDependence4),
				typeof(TDependence5),
				typeof(TDependence6),
				typeof(TDependence7)
			});
			return new TaskNodeBuilder<TDependence1, TDependence2, TDependence3, TDependence4, TDependence5, TDependence6, TDependence7>(_nodeData);
		}

		/// <summary>
		/// Присоединяет таску, возвращающую результат определенного типа
		/// </summary>
		/// <typeparam name="TResult">Результат данной таски</typeparam>
		/// <param name="resultTask">Таска для присоединения в граф</param>
		public void Result<TResult>(Func<Task<TResult>> resultTask)
		{
			if (_nodeData.Identity == null)
			{
				_nodeData.Identity = typeof(TResult).FullName;
			}
			AddResult(new TaskNode<TResult>(objects => resultTask(), _nodeData));
		}

		/// <summary>
		/// Присоединяет таску, возвращающую результат определенного типа
		/// </summary>
		/// <typeparam name="TResult">Результат данной таски</typeparam>
		/// <param name="result">Таска для присоединения в граф</param>
		public void Result<TResult>(Func<TResult> result)
		{
			if (_nodeData.Identity == null)
			{
				_nodeData.Identity = typeof(TResult).FullName;
			}
			AddResult(new TaskNode<TResult>(new Func<object[], TResult>(objects => result()), _nodeData));
		}

		/// <summary>
		/// Присоединяет зависимую таску
		/// </summary>
		/// <param name="task">Таска для присоединения в граф</param>
		public void Result(Func<Task> task)
		{
			AddResult(new TaskNode(objects => task(), _nodeData));
		}

		/// <summary>
		/// Присоединяет зависимую таску
		/// </summary>
		/// <param name="action">Таска для присоединения в граф</param>
		public void Result(Action action)
		{
			AddResult(new TaskNode(objects =>
			{
				action.Invoke();
			}, _nodeData));
		}


		private void AddResult(TaskNode node)
		{
			_nodeData.GraphBuilder.Add(node);
		}
	}
}
