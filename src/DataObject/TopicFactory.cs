/*
 * Keeps one shared map from long keys to IContent, created empty once.
 */
namespace DataObject
{
	using System.Collections.Generic;
	
	public class TopicFactory 
	{
		public static Dictionary<long, IContent> factoryMap;
		
		static TopicFactory() {
			factoryMap = new Dictionary<long, IContent>();
		}
		public TopicFactory() 
		{
		}
	}
}
