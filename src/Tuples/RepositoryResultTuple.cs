/*
 * Generic single-value result. On the error path Result stays default(T), for example null or 0.
 */
using NationalInstruments.Skyline.Repository.Model;

namespace NationalInstruments.Skyline.Repository.Tuples
{
    public class RepositoryResultTuple<T> : RepositoryTuple
    {
        public T Result { get; }

        public RepositoryResultTuple(ErrorModel error) : base(error)
        {
        }

        public RepositoryResultTuple(T result)
        {
            Result = result;
        }
    }
}
