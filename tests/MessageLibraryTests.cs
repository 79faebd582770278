/*
 * Checks that repository messages keep their content through the LineTransport text form, and that
 * the LV conversion registered for the feed-job-complete broadcast rewrites its job status. The
 * first test formats a request to a line, parses it back and compares each field, then does the
 * same for an error response built from that request. The second test finds the conversion through
 * MEF composition and runs ToLv and then FromLv on one generic message, whose body both calls
 * rewrite in place.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Text;
using NationalInstruments.Skyline.MessageBus;
using NationalInstruments.Skyline.MessageBus.Interfaces;
using NationalInstruments.Skyline.Repository.Errors;
using NationalInstruments.Skyline.Repository.RepositoryMessageLibraryMessages.LvConversion;
using NationalInstruments.Skyline.Repository.RepositoryMessages;
using Newtonsoft.Json.Linq;
using Xunit;

namespace NationalInstruments.Skyline.Repository.Tests
{
    public class MessageLibraryTests
    {
        [Fact]
        public void RequestAndErrorResponseSurviveTheLineForm()
        {
            // The second descriptor leaves Description unset, so the JSON comparison below also
            // covers a null field.
            var descriptors = new List<PackageImportDescriptor>
            {
                new PackageImportDescriptor { PackageName = "a", Version = "1.0", Architecture = "windows_x64", FeedUri = "file:///feeds/one", PackageUri = "file:///feeds/one/a_1.0.nipkg", Description = "first" },
                new PackageImportDescriptor { PackageName = "b", Version = "2.0", Architecture = "windows_x64", FeedUri = "file:///feeds/two", PackageUri = "file:///feeds/two/b_2.0.nipkg" }
            };
            var request = new RepositoryImportPackagesRequest("5f0c6a1e2b3c4d5e6f708192", descriptors, true, false);

            // Format followed by Parse reproduces what a receiver reads from one line of the
            // transport.
            var received = LineTransport.Parse(LineTransport.Format(request.ToGenericMessage())).ToRepositoryImportPackagesRequest();

            Assert.Equal("5f0c6a1e2b3c4d5e6f708192", received.FeedId);
            Assert.True(received.ShouldOverwrite);
            Assert.False(received.IgnoreImportErrors);
            Assert.Equal(request.CorrelationId, received.CorrelationId);
            // Descriptors are compared through their serialized JSON text, so every property must
            // match, including the null Description.
            Assert.Equal(JArray.FromObject(descriptors).ToString(), JArray.FromObject(received.PackageImportDescriptors).ToString());
            // The message carries the import request's name, so converting it as a clean-feed
            // request gives null.
            Assert.Null(received.ToGenericMessage().ToRepositoryCleanFeedRequest());

            var error = new Error(ErrorCodes.RepositoryServiceFeedNotFound, new[] { "5f0c6a1e2b3c4d5e6f708192" });
            // The response takes its correlation id from the request it is built from, which the
            // next assertion checks after the round trip.
            var response = LineTransport.Parse(LineTransport.Format(new RepositoryImportPackagesResponse(request, error).ToGenericMessage()))
                .ToRepositoryImportPackagesResponse();

            Assert.Equal(request.CorrelationId, response.CorrelationId);
            Assert.Equal("Repository.FeedNotFound", response.Error.Code.ToString());
            // Info is built from the error code and its argument: the feed id is placed inside the
            // quotes of the message text.
            Assert.Equal("A feed with the Id '5f0c6a1e2b3c4d5e6f708192' was not found.", response.Error.Info);
            Assert.Equal(new[] { "5f0c6a1e2b3c4d5e6f708192" }, response.Error.Args);
        }

        [Fact]
        public void LvConversionExportTurnsEnumsIntoNumbersAndBack()
        {
            // The catalog covers the assembly of RepositoryLvConversion; Single below requires
            // exactly one conversion keyed by the broadcast's name across all exported
            // ILvConversion instances.
            using var container = new CompositionContainer(new AssemblyCatalog(typeof(RepositoryLvConversion).Assembly));
            var conversion = container.GetExportedValues<ILvConversion>().SelectMany(t => t.Conversions)
                .Single(t => t.Key == RepositoryFeedJobCompleteBroadcast.Name).Value;
            var broadcast = new RepositoryFeedJobCompleteBroadcast(
                new Job { Id = "5f0c6a1e2b3c4d5e6f708193", Status = JobStatus.Failed },
                new FeedEntry { Id = "5f0c6a1e2b3c4d5e6f708192", FeedName = "feed", PackageReferences = new List<string> { "p1" } });
            var generic = broadcast.ToGenericMessage();
            // The body text from before the conversion is kept so the final assertion can check
            // that FromLv restores it exactly.
            var original = Encoding.UTF8.GetString(generic.BodyBytes);

            conversion.ToLv(generic);
            // After ToLv the job status is the enum's integer value instead of its name.
            Assert.Equal((int)JobStatus.Failed, (int)JObject.Parse(Encoding.UTF8.GetString(generic.BodyBytes))["job"]["status"]);

            conversion.FromLv(generic);
            Assert.Equal("Failed", (string)JObject.Parse(Encoding.UTF8.GetString(generic.BodyBytes))["job"]["status"]);
            // The round trip must give back the same bytes, not only an equal status.
            Assert.Equal(original, Encoding.UTF8.GetString(generic.BodyBytes));
        }
    }
}
