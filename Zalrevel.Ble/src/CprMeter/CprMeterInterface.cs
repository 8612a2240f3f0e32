using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.Extensions;
using Zalrevel.Ble.Helpers;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.CprMeter
{
	public class CprMeterInterface : ILoggableObject
	{
		Device Device { get; }

		protected SemaphoreSlim CommandSemaphoreSlim { get; } = new SemaphoreSlim(1);

		protected SemaphoreSlim CommandResponseSemaphoreSlim { get; } = new SemaphoreSlim(1);

		internal CprMeterInterface(Device device)
		{
			Device = device;
		}

		/// <summary>
		/// Subscribing comes before setting the clock so the clock reply can be received.
		/// </summary>
		public async Task InitializeAsync()
		{
			await StartListeningForMessagesAsync();

			await SetRtcTimeAsync();
		}

		/// <summary>
		/// Message Sequencing.
		/// </summary>
		public byte Sequence { get; private set; }

		/// <summary>
		/// Returns the current number and advances it; the counter wraps to 0 when it reaches 254,
		/// so sent numbers run from 0 to 253.
		/// </summary>
		public byte GetSequenceAndIncrement()
		{
			var currentSequence = Sequence;
			Sequence++;
			if (Sequence == 254)
				Sequence = 0;

			return currentSequence;
		}

		public void ResetSequence() => Sequence = 0;

		public event EventHandler<CprMeterResponse> CprMeterResponseReceived;

		void OnResponseReceived(CprMeterResponse response)
		{
			var cprMeterResponse = response.ToCprMeterResponse();
			this.Info($"RECEIVED : {cprMeterResponse}", "CprMeter");
			CprMeterResponseReceived?.Invoke(this, cprMeterResponse);
		}

		public async Task StartListeningForMessagesAsync()
		{
			// The subscription check stops the same handler from being registered twice when this
			// is called again.
			if (await CprMeterCommandService.Response.IsSubscribedAsync(Device, OnResponseReceived))
				return;

			await CprMeterCommandService.Response.SubscribeAsync(Device, OnResponseReceived);
		}


		public async Task StopListeningForMessagesAsync()
		{
			if (await CprMeterCommandService.Response.IsSubscribedAsync(Device, OnResponseReceived))
				await CprMeterCommandService.Response.UnsubscribeAsync(Device, OnResponseReceived);
		}

		/// <summary>
		/// Waits for a specific response Type to arrive
		/// Used from primary response or general response
		/// </summary>
		public Task<TResponse> WaitForMessageAsync<TResponse>(int timeout = 10_000) where TResponse : CprMeterResponse
		{
			var tcs = new TaskCompletionSource<TResponse>();
			this.Info($"Waiting for {nameof(CprMeterResponse)} of type {typeof(TResponse)}, timeout = {timeout}", "CprMeter");

			// The handler removes itself after the first matching reply, so each call completes at
			// most once. On timeout it stays attached until a matching reply arrives.
			void EventHandler(object _, CprMeterResponse cprMeterResponse)
			{
				if (cprMeterResponse is TResponse typedResponse)
				{
					CprMeterResponseReceived -= EventHandler;
					tcs.TrySetResult(typedResponse);
				}
			}

			CprMeterResponseReceived += EventHandler;

			// A timeout of -1 waits without limit; any other value is passed to the timeout
			// wrapper.
			if (timeout == -1)
				return tcs.Task;

			return tcs.Task.WithTimeoutInMs(timeout);
		}

		public async Task<bool> SendCommandMessageAsync(CprMeterCommand command)
		{
			try
			{
				// The semaphore is taken inside the try, so if WaitAsync threw, the finally would
				// still release a slot it never took.
				await CommandSemaphoreSlim.WaitAsync();
				command.SequenceNumber = GetSequenceAndIncrement();
				this.Info($"SENDING : {command}", "CprMeter");
				return await CprMeterCommandService.Command.WriteAsync(Device, command);
			}
			finally
			{
				CommandSemaphoreSlim.Release();
			}
		}

		/// <summary>
		/// Sends a command and waits for the first reply of type TResponse. Only one such exchange
		/// runs at a time. A timeout of 0 or less waits without limit. When isTimeoutIgnored is
		/// set, a timeout returns null for reference types instead of throwing.
		/// </summary>
		public async Task<TResponse> SendCommandMessageAsync<TResponse>(CprMeterCommand command, int timeout = 10_000, bool isTimeoutIgnored = false) where TResponse : CprMeterResponse
		{
			var tcs = new TaskCompletionSource<TResponse>();

			void EventHandler(object _, CprMeterResponse cprMeterResponse)
			{
				if (cprMeterResponse is not TResponse response)
					return;

				tcs.TrySetResult(response);
			}

			try
			{
				await CommandResponseSemaphoreSlim.WaitAsync();

				Device.AddIsBusy("Sending CprMeterCommand");

				// The reply handler is attached before sending so a fast reply is not lost; it
				// stays attached until the finally block.
				CprMeterResponseReceived += EventHandler;

				await SendCommandMessageAsync(command);

				this.Info($"Waiting for {nameof(CprMeterResponse)} of type {typeof(TResponse)}, timeout = {timeout}", "CprMeter");
				var res = await (timeout > 0
					? tcs.Task.WithTimeoutInMs(timeout)
					: tcs.Task);

				return res;
			}
			catch (TimeoutException ex)
			{
				if (isTimeoutIgnored)
				{
					this.Warn($"No answer of type {typeof(TResponse)} received");
					return default;
				}

				this.Error(ex);
				throw;
			}
			finally
			{
				// Cleanup runs in the reverse order of setup, and the busy flag is cleared even
				// when sending or waiting fails.
				CprMeterResponseReceived -= EventHandler;
				Device.RemoveIsBusy("Sending CprMeterCommand");
				CommandResponseSemaphoreSlim.Release();
			}
		}

		public async Task<byte[]> GetFileAsync(double fileSize)
		{
			var output = new List<byte>();
			const int maxBlockLength = 108;
			// Each transfer block carries up to 108 bytes, so the block count is rounded up, e.g.
			// a 250-byte file needs 3 blocks (108 + 108 + 34).
			var numberOfBlocks = (ushort)Math.Ceiling(fileSize / maxBlockLength);
			if (numberOfBlocks == 0)
				return Array.Empty<byte>();
			var tcs = new Zalrevel.Helpers.TaskCompletionSource();
			void EventHandler(object _, CprMeterResponse e)
			{
				if (e is not CprMeterResponseFileTransferRequestBlock response)
					return;

				output.AddRange(response.FileData);
				// Blocks are appended until at least fileSize bytes have arrived, so the result
				// can be longer than fileSize when the last block is padded. This wait has no
				// timeout and completes only when enough data arrives.
				if (output.Count >= fileSize)
				{
					CprMeterResponseReceived -= EventHandler;
					tcs.SetCompleted();
				}
			}

			// The handler is attached before the request is sent so that no block arriving
			// straight after the write is missed.
			CprMeterResponseReceived += EventHandler;
			await SendCommandMessageAsync(new CprMeterCommandFileTransferRequestBlock(numberOfBlocks));
			await tcs.Task;

			this.Info($"FILE : {string.Join(" ", output.Select(b => $"{b:X2}"))}", "DeviceIO");
			return output.ToArray();
		}

		/// <summary>
		/// Asynchronously retrieves the battery level of the CPR meter.
		/// </summary>
		/// <returns>A task that represents the asynchronous operation. The task result is the battery level.</returns>
		public async Task<byte> GetBatteryLevelAsync()
		{
			try
			{
				var response = await this.SendCommandMessageAsync<CprMeterResponseLogGetBatteryLevel>(new CprMeterCommandLogGetBatteryLevel());
				return response.BatteryLevel;
			}
			catch (Exception ex)
			{
				this.Error(ex);
				// Any failure, including a timeout, is logged and reported as battery level 0.
				return 0;
			}
		}

		/// <summary>
		/// Asynchronously sets the Real-Time Clock (RTC) time of the CPR meter.
		/// </summary>
		/// <param name="dateTime">The date and time to set. If not specified, the current UTC date and time is used.</param>
		/// <exception cref="Exception">Thrown when setting the RTC time fails.</exception>
		public async Task SetRtcTimeAsync(DateTime? dateTime = null)
		{
			// With no time given, the meter clock is set to the current UTC time.
			dateTime ??= DateTime.UtcNow;
			var response = await this.SendCommandMessageAsync<CprMeterResponseLogSetRtcTime>(new CprMeterCommandLogSetRtcTime(dateTime.Value));

			if (response.Error)
				throw new Exception("SetRtcTimeAsync Failed");
		}

		/// <summary>
		/// Asynchronously retrieves the episode number from the Real-Time Clock (RTC) on the CPR meter.
		/// </summary>
		/// <returns>A task that represents the asynchronous operation. The task result is the episode number.</returns>
		public async Task<uint> GetRtcValidAsync()
		{
			var response = await this.SendCommandMessageAsync<CprMeterResponseLogGetRtcValid>(new CprMeterCommandLogGetRtcValid());
			return response.EpisodeNumber;
		}

		/// <summary>
		/// Asynchronously retrieves the size of all summary files on the CPR meter.
		/// </summary>
		/// <returns>A task that represents the asynchronous operation. The task result is the size of the summary files.</returns>
		/// <exception cref="Exception">Thrown when retrieving the summary file sizes fails.</exception>
		public async Task<uint> GetAllSummaryFilesExAsync()
		{
			var response = await this.SendCommandMessageAsync<CprMeterResponseLogGetAllSummaryFilesEx>(new CprMeterCommandLogGetAllSummaryFilesEx());

			if (response.Error)
				throw new Exception("CprMeterCommandLogGetAllSummaryFilesEx Failed");

			return response.FileSize;
		}

		/// <summary>
		/// Asynchronously retrieves the size of the episode list from the CPR meter.
		/// </summary>
		/// <returns>A task that represents the asynchronous operation. The task result is the size of the episode list.</returns>
		/// <exception cref="Exception">Thrown when retrieving the episode list size fails.</exception>
		public async Task<uint> GetEpisodeListAsync()
		{
			var response = await this.SendCommandMessageAsync<CprMeterResponseLogGetEpisodeList>(new CprMeterCommandLogGetEpisodeList());

			if (response.Error)
				throw new Exception("CprMeterCommandLogGetEpisodeList Failed");

			return response.FileSize;
		}

		/// <summary>
		/// Asynchronously sets the subdirectory on the CPR meter.
		/// </summary>
		/// <param name="volumeNumber">The volume number of the subdirectory.</param>
		/// <param name="episodeFolderName">The name of the episode folder.</param>
		/// <returns>A task that represents the asynchronous operation. The task result is the index of the subdirectory.</returns>
		/// <exception cref="Exception">Thrown when setting the subdirectory fails.</exception>
		public async Task<uint> SetSubdirAsync(byte volumeNumber, string episodeFolderName)
		{
			var response = await this.SendCommandMessageAsync<CprMeterResponseLogSetSubdir>(new CprMeterCommandLogSetSubdir(volumeNumber, episodeFolderName));

			if (response.Error)
				throw new Exception($"{nameof(CprMeterCommandLogSetSubdir)}({volumeNumber}, {episodeFolderName}) Failed");

			return response.FileSize;
		}

		/// <summary>
		/// Asynchronously erases a specific episode from the CPR meter.
		/// </summary>
		/// <param name="episodeFolderName">The name of the episode folder to erase.</param>
		/// <exception cref="Exception">Thrown when erasing the episode fails.</exception>
		public async Task EraseEpisodeAsync(string episodeFolderName)
		{
			var response = await this.SendCommandMessageAsync<CprMeterResponseLogEraseEpisode>(new CprMeterCommandLogEraseEpisode(episodeFolderName));

			if (response.Error)
				throw new Exception($"{nameof(CprMeterCommandLogEraseEpisode)}({episodeFolderName}) Failed");
		}

		/// <summary>
		/// Asynchronously erases all episodes from the CPR meter.
		/// </summary>
		/// <exception cref="Exception">Thrown when erasing all episodes fails.</exception>
		public async Task EraseAllEpisodesAsync()
		{
			var response = await this.SendCommandMessageAsync<CprMeterResponseLogEraseAll>(new CprMeterCommandLogEraseAll());

			if (response.Error)
				throw new Exception($"{nameof(CprMeterCommandLogEraseAll)} Failed");
		}

		/// <summary>
		/// Asynchronously retrieves the size of a single file on the CPR meter.
		/// </summary>
		/// <param name="fileName">The name of the file.</param>
		/// <returns>A task that represents the asynchronous operation. The task result is the size of the file.</returns>
		/// <exception cref="Exception">Thrown when retrieving the file size fails.</exception>
		public async Task<uint> GetSingleFileSizeAsync(string fileName)
		{
			var response = await this.SendCommandMessageAsync<CprMeterResponseLogGetSingleFile>(new CprMeterCommandLogGetSingleFile(fileName));

			if (response.Error)
				throw new Exception($"{nameof(CprMeterCommandLogGetSingleFile)}({fileName}) Failed");

			return response.FileSize;
		}

		/// <summary>
		/// Asynchronously resets the file transfer buffer on the CPR meter.
		/// </summary>
		/// <returns>A task that represents the asynchronous operation.</returns>
		public async Task ResetFileTransferBufferAsync()
		{
			await this.SendCommandMessageAsync<CprMeterResponseLogResetCdSeqBuf>(new CprMeterCommandLogResetCdSeqBuf());
			// The local counter is reset after the meter confirms the buffer reset, so the next
			// command is sent with sequence 0.
			ResetSequence();
		}

		/// <summary>
		/// Asynchronously reads the summary files from the CPR meter.
		/// </summary>
		/// <returns>A task that represents the asynchronous operation. The task result is a list of summary files.</returns>
		public async Task<List<CprMeterSummaryFile>> ReadSummaryFilesAsync()
		{
			// The transfer buffer is reset first, which also sets the local sequence back to 0,
			// before a new download starts.
			await ResetFileTransferBufferAsync();

			var numberOfEpisodes = await GetRtcValidAsync();

			// With no episodes the list is empty and no summary file is requested.
			if (numberOfEpisodes<=0)
				return new List<CprMeterSummaryFile>();

			var fileSize = await GetAllSummaryFilesExAsync();
			if (fileSize == 0)
				return new List<CprMeterSummaryFile>();

			var output = new List<CprMeterSummaryFile>();

			var file = await GetFileAsync(fileSize);
			const int add8 = 1;
			// The first two bytes of the file give the name and CRC field lengths that apply to
			// every entry; entries start at byte 2.
			var dirNameLength = file.ToByte(0);
			const int add32 = 4;
			var dirNameCrcLength = file.ToByte(1);
			const int add32Two = 4;
			// Each summary entry is one volume byte, the directory name, a 4-byte size, the CRC
			// bytes and a 4-byte CRC, e.g. name length 8 and CRC length 8 give 1 + 8 + 4 + 8 + 4 =
			// 25 bytes.
			var total = add8 + dirNameLength + add32 + dirNameCrcLength + add32Two;
			var tempBytes = file.Take((int)fileSize).Skip(2).ToArray();
			// Entries are cut from the front one at a time; a remainder shorter than one entry
			// ends the loop.
			while (tempBytes.Any())
			{
				if (tempBytes.Length >= total)
				{
					var fileBytes = tempBytes.Take(total).ToArray();

					var volumeNumber = fileBytes.ToByte(0);
					var dirName = fileBytes.Skip(add8).Take(dirNameLength).ToArray();
					var dirNameString = dirName.ToAsciiString(0, -1).RemoveSpecialCharacters();
					var characteristicsInfoFileSize = fileBytes.ToInt32(add8 + dirNameLength);
					var characteristicsInfoCrc32Bytes = fileBytes.Skip(add8 + dirNameLength + add32).Take(dirNameCrcLength).ToArray();
					var characteristicsInfoCrc32 = fileBytes.ToUInt32(add8 + dirNameLength + add32 + dirNameCrcLength);
					Crc32.CheckCrc(characteristicsInfoCrc32Bytes, characteristicsInfoCrc32);
					var cprMeterSummaryFile = new CprMeterSummaryFile(volumeNumber, dirNameString, characteristicsInfoFileSize, characteristicsInfoCrc32Bytes);
					output.Add(cprMeterSummaryFile);

					tempBytes = tempBytes.Skip(total).ToArray();
				}
				else
					break;
			}

			return output;
		}

		/// <summary>
		/// Asynchronously reads the names of the episodes from the CPR meter.
		/// </summary>
		/// <returns>A task that represents the asynchronous operation. The task result is a list of episode names.</returns>
		public async Task<List<string>> ReadEpisodeNamesAsync()
		{
			await ResetFileTransferBufferAsync();

			var numberOfEpisodes = await GetRtcValidAsync();
			if (numberOfEpisodes<=0)
				return new List<string>();

			var fileSize = await GetEpisodeListAsync();

			var file = await GetFileAsync(fileSize);
			var valuesString = file.ToAsciiString();

			// The episode list is split on carriage returns, and only entries ending in ".CPR" are
			// kept; the check is case-sensitive.
			var allPathsList = valuesString.Split('\r');

			var episodePathNames = allPathsList.Where(name => name.EndsWith(".CPR"));

			return episodePathNames.ToList();
		}

		/// <summary>
		/// Asynchronously reads a session file from the CPR meter.
		/// </summary>
		/// <param name="cprMeterSummaryFile">The summary file of the session.</param>
		/// <returns>A task that represents the asynchronous operation. The task result is the session file.</returns>
		public async Task<CprMeterSessionFile> ReadSessionFileAsync(CprMeterSummaryFile cprMeterSummaryFile)
		{
			await ResetFileTransferBufferAsync();

			var numberOfEpisodes = await GetRtcValidAsync();

			// With no episodes the result is null, not an empty session file.
			if (numberOfEpisodes <= 0)
				return null;

			var index = await SetSubdirAsync(cprMeterSummaryFile.VolumeNumber,cprMeterSummaryFile.EpisodeFolderName);

			// The returned subdirectory index is not used; the call is needed because it selects
			// the folder that "CPEVENTS.BIN" is read from.
			var fileSize = await GetSingleFileSizeAsync("CPEVENTS.BIN");

			var file = await GetFileAsync(fileSize);
			// The first seven bytes decide the layout: if any is not 0xFF the file has no header
			// and records start at byte 0 as version 1.0 with seven-byte records; if all seven are
			// 0xFF, bytes 7, 8 and 9 hold major version, minor version and record length, and
			// records start at byte 10.
			var isNew = file.Take(7).Any(b => b != 0xFF);
			var pos = isNew ? 0 : 10;
			var fileVerMajor = isNew ? (byte)0x01 : file.ToByte(7);
			var fileVerMinor = isNew ? (byte)0x00 : file.ToByte(8);
			var recOffset = isNew ? 7 : file.ToByte(9);

			var cprMeterSessionFile = new CprMeterSessionFile(fileVerMajor,fileVerMinor);
			// Bytes past the reported file size are dropped before parsing, so padding after the
			// last block does not turn into extra records.
			var tempBytes = file.Take((int)fileSize).Skip(pos).ToArray();
			while (tempBytes.Any())
			{
				// A record length under 7 cannot hold the timestamp, depth and rate fields, so
				// parsing stops; a trailing fragment shorter than one record is dropped.
				if (recOffset < 7 || tempBytes.Length < recOffset)
					break;

				var cprMeterFileBytes = tempBytes.Take(recOffset).ToArray();

				var timestamp = cprMeterFileBytes.ToUInt32(0);

				var depth = cprMeterFileBytes.ToByte(4);
				var rate = cprMeterFileBytes.ToUInt16(5);
				// Only records longer than seven bytes carry a compression count at byte 7;
				// seven-byte records report it as null.
				var compressions = recOffset <= 7 ? (byte?)null : cprMeterFileBytes.ToByte(7);

				var cprMeterSessionFileRecord = new CprMeterSessionFileRecord(timestamp, depth, rate, compressions);
				cprMeterSessionFile.EditableRecords.Add(cprMeterSessionFileRecord);
				tempBytes = tempBytes.Skip(recOffset).ToArray();
			}

			return cprMeterSessionFile;
		}

		public override string ToString() => $"{Device.DeviceType} {Device.Name} > {nameof(CprMeterInterface)}";
	}

	public class CprMeterSessionFile
	{
		/// <summary>
		/// Records is a read-only view over this collection, so records added here during parsing
		/// show up through Records.
		/// </summary>
		internal readonly Collection<CprMeterSessionFileRecord> EditableRecords = new Collection<CprMeterSessionFileRecord>();

		public ReadOnlyCollection<CprMeterSessionFileRecord> Records { get; }

		public byte FileVersionMajor { get; }

		public byte FileVersionMinor { get; }

		internal CprMeterSessionFile(byte fileVerMajor, byte fileVerMinor)
		{
			Records = new ReadOnlyCollection<CprMeterSessionFileRecord>(EditableRecords);
			FileVersionMajor = fileVerMajor;
			FileVersionMinor = fileVerMinor;
		}

		public override string ToString() => $"v{FileVersionMajor}.{FileVersionMinor} | {Records.Count} records";
	}
}
