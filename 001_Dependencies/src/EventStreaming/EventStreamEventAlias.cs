// The event-stream event the analytics event factories (BRITEVEX.Shared.Analytics.Events) return without importing
// EventStreaming: the first commit's EventStreaming.EventStreamEvent, which ES's factories build.
global using EventStreamEvent = EventStreaming.EventStreamEvent;
