/*
 * Relays Android activity and application lifecycle callbacks as Rx subjects that platform code
 * pushes into. Seven of the nine subjects also get a companion observable, built in the
 * constructor by the base class's CreateConnectedReplay. OnStop and OnDestroy have no such
 * companion. Consumers choose between the raw subject and its companion.
 */
using System;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Diagnostics;
using Android.App;
using Activity = Android.App.Activity;
using Android.Content;
using Android.OS;
using Evtero;
using BRITEVEX.Shared;

namespace BRITEVEX.Android.Common
{
	public class AndroidEventAggregator : EventAggregatorBase
	{
		/// <summary>
		/// Each of these is produced from the same-named subject in the constructor.
		/// </summary>
		public readonly IObservable<Tuple<Activity, Bundle>> OnCreateReplay;
		public readonly IObservable<Intent> OnNewIntentReplay;
        public readonly IObservable<Unit> OnStartReplay;
        public readonly IObservable<Unit> OnPauseReplay;
        public readonly IObservable<Unit> OnResumeReplay;
        public readonly IObservable<Unit> ApplicationPauseReplay;
        public readonly IObservable<Unit> ApplicationResumeReplay;

		/// <summary>
		/// The activity and its saved-state Bundle travel together as one tuple value.
		/// </summary>
		public readonly ISubject<Tuple<Activity, Bundle>> OnCreate = new Subject<Tuple<Activity, Bundle>>();
		public readonly ISubject<Intent> OnNewIntent = new Subject<Intent>();
		public readonly ISubject<Unit> OnStart = new Subject<Unit>();
		public readonly ISubject<Unit> OnPause = new Subject<Unit>();
		public readonly ISubject<Unit> OnResume = new Subject<Unit>();
		public readonly ISubject<Unit> ApplicationPause = new Subject<Unit>();
		public readonly ISubject<Unit> ApplicationResume = new Subject<Unit>();
		public readonly ISubject<Unit> OnStop = new Subject<Unit>();
		public readonly ISubject<Unit> OnDestroy = new Subject<Unit>();

		public AndroidEventAggregator()
		{
			// Each companion is created at construction, before any value can be pushed to its
			// subject.
			OnCreateReplay = CreateConnectedReplay(OnCreate);
			OnNewIntentReplay = CreateConnectedReplay(OnNewIntent);
			OnStartReplay = CreateConnectedReplay(OnStart);
			OnPauseReplay = CreateConnectedReplay(OnPause);
			OnResumeReplay = CreateConnectedReplay(OnResume);
			ApplicationPauseReplay = CreateConnectedReplay(ApplicationPause);
			ApplicationResumeReplay = CreateConnectedReplay(ApplicationResume);
		}

		/// <summary>
		/// Because of the Conditional attribute, calls to this method are compiled only when
		/// DEV_BUILD is defined.
		/// </summary>
		[Conditional("DEV_BUILD")]
		private void SetupLogging()
		{
			// Each subscription attaches an empty handler to one subject.
			OnCreate.Subscribe(_ => {});
			OnNewIntent.Subscribe(_ => {});
			OnStart.Subscribe(_ => {});
			OnPause.Subscribe(_ => {});
			OnResume.Subscribe(_ => {});
			OnStop.Subscribe(_ => { });
			OnDestroy.Subscribe(_ => { });
			ApplicationPause.Subscribe(_ => { });
			ApplicationResume.Subscribe(_ => { });
		}
	}
}
