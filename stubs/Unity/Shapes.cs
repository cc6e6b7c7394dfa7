// Stand-in for Unity's simple shapes: Bounds (an axis-aligned box), Rect (a 2D rectangle, used
// for screen areas) and Ray (a half-line with a length-1 direction).
namespace UnityEngine
{
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 center { get; set; }
		/// <summary>Half the size.</summary>
		public Vector3 extents { get; set; }

		public Vector3 size => extents * 2f;

		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		/// <summary>True for a point inside or on the box.</summary>
		public bool Contains(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}

		/// <summary>True when the boxes overlap or touch.</summary>
		public bool Intersects(Bounds other)
		{
			Vector3 lo = min, hi = max, otherLo = other.min, otherHi = other.max;
			return lo.x <= otherHi.x && hi.x >= otherLo.x && lo.y <= otherHi.y && hi.y >= otherLo.y && lo.z <= otherHi.z && hi.z >= otherLo.z;
		}
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }
		public float xMin => x;
		public float yMin => y;
		public float xMax => x + width;
		public float yMax => y + height;

		/// <summary>Setting the center moves the rectangle, keeping its size.</summary>
		public Vector2 center
		{
			set
			{
				x = value.x - width * 0.5f;
				y = value.y - height * 0.5f;
			}
		}

		/// <summary>The lower edges count as inside, the upper edges do not.</summary>
		public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 origin { get; }
		/// <summary>Always length 1.</summary>
		public Vector3 direction { get; }

		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}
}
