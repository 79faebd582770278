using NationalInstruments.Skyline.Repository.RepositoryMessages;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Skyline.Repository.Model
{
    /// <summary>
    /// The MongoDB update descriptor list model
    /// </summary>
    public class UpdateDescriptorListModel
    {
        /// <summary>
        /// The update descriptor list ID
        /// </summary>
        [BsonId, BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }

        /// <summary>
        /// The update descriptors
        /// </summary>
        public List<UpdateDescriptorModel> UpdateDescriptors { get; set; }

        /// <summary>
        /// The date and time the job was created
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Returns a Repository.RepositoryMessages.UpdateDescriptorList
        /// </summary>
        public UpdateDescriptorList ToUpdateDescriptorList()
        {
            List<UpdateDescriptor> updateDescriptors = new List<UpdateDescriptor>();
            updateDescriptors.AddRange(UpdateDescriptors.Select(t => t.ToUpdateDescriptor()));

            return new UpdateDescriptorList
            {
                Id = Id,
                UpdateDescriptors = updateDescriptors,
                Created = Created
            };
        }
    }
}
