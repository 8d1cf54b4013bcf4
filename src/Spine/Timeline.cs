/*
 * Timeline contract: Apply receives the skeleton, a time span, an event list and a blend alpha.
 */
using System.Collections.Generic;

namespace Spine {

	public interface Timeline {
		void Apply (Skeleton skeleton, float lastTime, float time, List<Event> events, float alpha);
	}

}
