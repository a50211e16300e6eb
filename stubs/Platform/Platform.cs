public static class Platform { }
