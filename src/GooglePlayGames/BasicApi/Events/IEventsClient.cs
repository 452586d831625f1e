namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface for the Play Games Events API.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Loads the list of all events accessible to the game, including child
        /// events that are still locked because its parent hasn't been earned yet.
        /// </summary>
        /// <param name="source">Data source to use.</param>
        /// <param name="callback">The callback to invoke when the operation is complete.</param>
        void FetchAllEvents(
            GooglePlayGames.BasicApi.DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches the metadata about a specific event.
        /// </summary>
        /// <param name="source">Data source to use.</param>
        /// <param name="eventId">The ID of the event to retrieve.</param>
        /// <param name="callback">Callback.</param>
        void FetchEvent(
            GooglePlayGames.BasicApi.DataSource source,
            string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the specified event.
        /// </summary>
        /// <param name="eventId">The event ID to increment.</param>
        /// <param name="stepsToIncrement">The steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
