global using EventStreamEvent = EventStreaming.EventStreamEvent;
